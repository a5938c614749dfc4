using UnityEngine;

public class AutoRotation : MonoBehaviour
{
    public float AngleSpeed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Runs in FixedUpdate, where Time.deltaTime gives the fixed step, so AngleSpeed is degrees
        // per second.
        transform.Rotate(0, 0, AngleSpeed * Time.deltaTime);
    }
}
