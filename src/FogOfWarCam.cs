/*
 * Each frame, copies the followed camera's orthographic size onto this object's camera.
 */
using UnityEngine;

public class FogOfWarCam: MonoBehaviour
{
    public Camera followCamera;

    void Start()
    {
        
    }


    void Update()
    {
        GetComponent<Camera>().orthographicSize = followCamera.orthographicSize;
    }
}
