using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registry of entities keyed by UniqueName.
/// </summary>
public class WorldObjectsBase : MonoBehaviour
{
    private static WorldObjectsBase _Main;
    public Dictionary<string, Entity> Entities = new Dictionary<string, Entity>();
    public static WorldObjectsBase Main
    {
        get
        {
            if (_Main == null)
                _Main = FindObjectOfType<WorldObjectsBase>();
            return _Main;
        }
    }

    /// <summary>
    /// Throws if the UniqueName is already registered.
    /// </summary>
    public void AddEntityToBase(Entity ent)
    {
        this.Entities.Add(ent.UniqueName, ent);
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
