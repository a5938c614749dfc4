using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs in edit mode too, so Main can resolve outside play mode.
/// </summary>
[ExecuteInEditMode]
public class EngineDB : MonoBehaviour
{
    public List<EngineTemplate> engineTemplates;


    private static EngineDB main;
    /// <summary>
    /// Cached on first lookup; null when no instance is in the scene.
    /// </summary>
    public static EngineDB Main
    {
        get
        {
            if (main == null)
            {
                main = FindObjectOfType<EngineDB>();
            }
            return main;
        }
    }

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}
