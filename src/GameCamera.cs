/*
 * Follows the player's ship each physics step at a fixed offset and turns with it, and can drift
 * toward another target while the game is paused. It also scales both cameras' view by Core.FOW.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{
    public Vector3 RelOffset;
    public float LerpPar=0.99f;
    public float RotLer=0.99f;
    public GameObject Targ;
    public Camera MainCamera; //Two cameras for the background.
    public Camera BGCamera;
    public AudioListener Listener;
    protected static GameCamera _main;
    public static GameCamera Main{
        get{
            if (_main == null){
                _main = FindObjectOfType<GameCamera>();
            }
            return _main;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
    
    }

    Vector3 vel = Vector3.zero;
    Vector3 offsetVelocity = Vector3.zero;
    Vector3 smoothedOffset;

    public void SetTarget(GameObject obj){
        Targ = obj;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (PlayerController.Main.CheckIfShipped()){
            // While unpaused, the target is forced back to the player's ship, so a target set
            // through SetTarget only holds during a pause.
            if (Targ == null || !Core.Main.Paused){
                Targ = PlayerController.Main.person.Container.HostEntity.gameObject;
            }
            Vector3 targetOffset = Targ.transform.position - PlayerController.Main.person.Container.HostEntity.gameObject.transform.position;

            // RelOffset is read in the camera's local axes, so the offset turns with the camera.
            Vector3 delta = RelOffset.x * transform.right + RelOffset.y * transform.up + RelOffset.z * transform.forward;
            Vector3 dest = PlayerController.Main.person.Container.HostEntity.gameObject.transform.position + delta;
            
            // The offset is damped ten times more slowly than the position.
            smoothedOffset = Vector3.SmoothDamp(smoothedOffset, targetOffset, ref offsetVelocity, LerpPar * 10);
            // The smoothed target offset is removed before damping toward the ship and added back
            // afterwards, so following the ship and panning toward the target are smoothed
            // separately.
            transform.position = Vector3.SmoothDamp(transform.position - smoothedOffset, dest, ref vel, LerpPar) + smoothedOffset;

            transform.rotation = Quaternion.Slerp(transform.rotation, PlayerController.Main.person.Container.HostEntity.transform.rotation, RotLer);

            Listener.transform.position = PlayerController.Main.person.Container.HostEntity.gameObject.transform.position; //Set position to the player's entity.
        }
        // This runs even without a ship. With FOW 2 the orthographic size is 50 and the field of
        // view is 120.
        MainCamera.orthographicSize = 25 * Core.FOW;
        BGCamera.fieldOfView = 60 * Core.FOW;
    }
}
