/*
 * Marks an object as a sound emitter that lists the SFXPool indices it may use, and plays through
 * the pool at Start when PlayOnAwake is set, or on demand through Play.
 */
using System.Collections.Generic;
using UnityEngine;

public class SFXSource : MonoBehaviour
{
    public List<int> possibleSources = new List<int>();
    public bool Loop;
    public bool PlayOnAwake = true;
    void Start()
    {
        if (PlayOnAwake)
        {
            SFXPool.instance.PlaySFX(this);
        }
    }

    public void Play()
    {
        SFXPool.instance.PlaySFX(this);
    }

   

    // Update is called once per frame
    void Update()
    {
    }
}
