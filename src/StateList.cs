using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Receives a list of strings; the body does nothing with it.
/// </summary>
public class StateList : MonoBehaviour
{
    public void SendList(List<string> list)
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
