/*
 * Keeps one object per Tag across scene loads. The first object with a Tag is kept and recorded in
 * the shared static list, and any later object with the same Tag destroys itself in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    public static List<string> Existing = new List<string>();
    public string Tag="";
    void Start()
    {
        if(Existing.Contains(Tag))
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        Existing.Add(Tag);
    }

    void Update()
    {

    }
}
