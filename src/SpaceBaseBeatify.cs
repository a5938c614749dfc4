/*
 * Animates a space base with moving objects between its modules. On start it finds the SpaceBase
 * on the same object and runs Beatify. For each module with at least one connection, Beatify has
 * an even chance of spawning the prefab there, aimed at a random neighbour. It then schedules
 * itself again after 0.2 to 0.7 seconds until OnDestroy stops the timer.
 */
using UnityEngine;

public class SpaceBaseBeatify : MonoBehaviour
{
    public GameObject SBBPrefab;
    public SpaceBase Base;
    public TimerLauncher.Timer timer;

    void Start()
    {
        Base = this.GetComponent<SpaceBase>();
        Beatify();
    }

    public void Beatify(){
        if(this.gameObject != null){
            foreach(SpaceBaseModule mod in Base.Modules){
                if(UnityEngine.Random.Range(0.0f, 1.0f) < 0.5f && mod.ConnectedModules.Count > 0){
                    Vector3 pos = mod.ConnectedModules[UnityEngine.Random.Range(0, mod.ConnectedModules.Count)].transform.position;
                    GameObject go = Instantiate(SBBPrefab, mod.transform.position, SBBPrefab.transform.rotation);
                    go.GetComponent<MovingDecayingObject>().Aim = pos;
                }
            }
            timer = TimerLauncher.Main.LaunchTimer(Beatify, UnityEngine.Random.Range(0.2f,0.7f));

        }
    }

    void OnDestroy(){
        timer.Stop();
    }

    void Update()
    {
        
    }
}
