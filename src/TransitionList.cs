using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a transition prefab and receives transition lists; neither method does anything.
/// </summary>
public class TransitionList : MonoBehaviour
{

    public GameObject TransitionPrefab;

    public void SendList(List<Transition> list)
    {

    }

    public void OnStateChanged()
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
