using UnityEngine;

/// <summary>
/// Base for new-game entries; Choose does nothing here and subclasses override it.
/// </summary>
public class NewGameProfileGeneric : MonoBehaviour
{
    public virtual void Choose()
    {
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
