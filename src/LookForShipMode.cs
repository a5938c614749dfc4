using UnityEngine;

/// <summary>
/// Component whose Start and Update are both empty.
/// </summary>
public class LookForShipMode : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
