using UnityEngine;

/// <summary>
/// Base for editor panels; Close removes the parent object, so each editor lives under its own
/// container.
/// </summary>
public class BaseEditor : MonoBehaviour
{
    public ObjectList objectList;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public virtual void UpdateList()
    {
        
    }
    public virtual void Close()
    {
        // Destroys the parent, so the editor and all its siblings go too.
        Destroy(transform.parent.gameObject);
    }
    public virtual void Open()
    {
        
    }
    public virtual void NewObject()
    {
        
    }
    public virtual void DeleteObject()
    {


    }
    public virtual void CopyObject()
    {

    }
    public virtual void NotifyOfChange(object obj, object Sender=null)
    {

    }
}
