using UnityEngine;

/// <summary>
/// Only carries a Taken flag; the Unity callbacks are empty.
/// </summary>
public class CPSite : MonoBehaviour
{
    public bool Taken;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
