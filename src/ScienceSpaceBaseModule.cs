/*
 * Unity component with empty Start and Update methods and no state.
 */
using UnityEngine;
using TMPro;
public class ScienceSpaceBaseModule : MonoBehaviour {

    void Start()
    {
        
	}
	
	void Update()
    {
		
	}
}
