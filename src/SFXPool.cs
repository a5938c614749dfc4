/*
 * A fixed pool of SFXSound players addressed by index, found lazily through instance. A positional
 * source names the pool indices it may use, and the first idle one among them follows it. A
 * one-shot call plays a single index at a volume based on its distance from the listener.
 */
using System.Collections.Generic;
using UnityEngine;

public class SFXPool : MonoBehaviour
{
    public List<SFXSound> Collection; 
    private static SFXPool _instance;
    public AudioListener listener;
    public static SFXPool instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindAnyObjectByType<SFXPool>();
            }
            return _instance;
        }
    }

    public void PlaySFX (SFXSource src)
    {
        // Indices are tried in the source's order. If every listed sound is busy or out of range,
        // nothing plays.
        foreach (int i in src.possibleSources)
        {
            if (i < Collection.Count)
            {
                if (!Collection[i].IsOccupied())
                {
                    Collection[i].Play(src.transform);
                    break;
                }
            }
            
        }
    }
    public void PlaySFX(int i, Vector3 pos)
    {
        // Indices at or beyond the pool size are ignored.
        if ( i < Collection.Count)
        {
            Collection[i].Play(Vector3.Distance(listener.transform.position, pos));
        }
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
