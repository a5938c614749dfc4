using UnityEngine;

/// <summary>
/// Behaviour-free component on array info prefabs.
/// </summary>
public class ArrayInfoPrefab : MonoBehaviour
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
