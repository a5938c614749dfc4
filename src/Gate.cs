/*
 * Drives the single shared gate visual. Each frame it jumps to the GateEntity nearest the player's
 * ship and grows and spins faster as the ship closes in. It also provides coroutines that pull the
 * ship into the gate and push it back out. GateEntity.Interact starts the pull, and
 * TerminateTransition starts the exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gate : MonoBehaviour
{
    public float RotationSpeed = 0.5f;
    public Transform GateGraphics;
    public Vector3 StartScale;
    public float DistanceFactor = 100;
    public float DistanceCutoff;
    public float PowFact = 2;
    public float TransSpeed = 0.8f;
    public bool InTransition;
    public Vector3 StartPoint;
    private static Gate _Main;
    public bool SequenceStarted;
    public static Gate Main{
        get{
            if (_Main == null){
                _Main = MonoBehaviour.FindObjectOfType<Gate>();
            }
            return _Main;
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Moves the ship from the gate along the ship's up axis toward a point 1.2 times
    /// DistanceCutoff away. It advances 3*TransSpeed/dist of the way every 0.02 seconds, then
    /// re-enables the collider and hides the travel label.
    /// </summary>
    IEnumerator EndTransition(){
        float dist = Vector3.Distance(StartPoint, transform.position);
        Entity ship = PlayerController.Main.person.Container.HostEntity;
        for (int i = 0; i < Mathf.CeilToInt(dist/TransSpeed/3); i++){
            ship.transform.position = Vector3.Lerp(transform.position, transform.position + ship.transform.up * DistanceCutoff * 1.2f, (3f*TransSpeed/dist) * i);
            yield return new WaitForSeconds(0.02f);
        }
        GetComponent<Collider2D>().enabled = true;
        MapTravelLabel.Main.Hide();
        yield return null;
    }

    IEnumerator StartTransition(){
        // The collider stays off until EndTransition turns it back on.
        GetComponent<Collider2D>().enabled = false;
        Entity ship = PlayerController.Main.person.Container.HostEntity;
        float dist = Vector3.Distance(ship.transform.position, transform.position);
        for (int i = 0; i < Mathf.CeilToInt(dist/TransSpeed); i++){
            // Each step lerps from the ship's current position rather than its start, so the
            // fraction TransSpeed/dist*i compounds. With dist 8 and TransSpeed 0.8 there are 10
            // steps, with fractions running from 0 to 0.9.
            ship.transform.position = Vector3.Lerp(ship.transform.position, transform.position, TransSpeed/dist * i);
            yield return new WaitForSeconds(0.02f);
        }
        yield return null;
    }

    public void TerminateTransition(){
        StartCoroutine(EndTransition());
    }

    public void InitiateTransition(){
        StartCoroutine(StartTransition());
    }

    // Update is called once per frame
    void Update()
    {
        GateGraphics.Rotate(Vector3.one * Time.deltaTime * RotationSpeed);
        if (PlayerController.Main.person == null){
            return;
        }
        if (PlayerController.Main.person.Container.HostEntity == null){
            return;
        }
        if (PlayerController.Main != null && PlayerController.Main.person != null){ //Size as a function of distance
            Entity ship = PlayerController.Main.person.Container.HostEntity;
            float dist = Vector3.Distance(ship.transform.position, transform.position);

            if (dist < DistanceCutoff){
                // With DistanceCutoff 50, dist 30 and PowFact 2, each axis grows by
                // 20^2/DistanceFactor, which is 4 for a factor of 100. The spin divisor falls to
                // 0.01 at the gate, giving up to 100 times the base speed.
                GateGraphics.localScale = StartScale + Mathf.Pow(DistanceCutoff - dist, PowFact)/DistanceFactor * Vector3.one;
                GateGraphics.Rotate(Vector3.one * Time.deltaTime * RotationSpeed/(0.01f + Mathf.Pow(dist/DistanceCutoff, PowFact)));
            }
            else{
                GateGraphics.localScale = StartScale;
            }

            //Move around to the gate closest to the player
            if (GateEntity.Gates.Count > 0){
                // Picks the registered gate at the smallest distance, and on a tie the earlier
                // index is kept.
                int chosen = 0;
                float closestDist = 100000000;
                for (int i = 0; i < GateEntity.Gates.Count; i++){
                    if (Vector3.Distance(ship.transform.position, GateEntity.Gates[i].transform.position) < closestDist){
                        closestDist = Vector3.Distance(ship.transform.position, GateEntity.Gates[i].transform.position);
                        chosen = i;
                    }
                }
                transform.position = GateEntity.Gates[chosen].transform.position;
            }
        }
    }
}
