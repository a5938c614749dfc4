/*
 * Editor screen for background templates. It finds the scene's BackgroundTemplateBase if none is
 * assigned, and it resends the template list to the object list after every new, changed or
 * deleted template.
 */
using UnityEngine;

public class BackgroundTemplateEditor : BaseEditor
{
    public BackgroundTemplateBase DecorBase;
    // Start is called before the first frame update
    void Start()
    {
        if (DecorBase == null)
        {
            DecorBase=FindObjectOfType<BackgroundTemplateBase>();
        }
        UpdateList();

    }
    public override void NewObject()
    {
        
        DecorBase.Templates.Add(new BackgroundTemplate());
        base.NewObject();
        UpdateList();
    }
    public override void UpdateList()
    {
        base.UpdateList();

        // The list gets a fresh copy from GetAll, so it has to be resent after every change to
        // Templates.
        objectList.SendList(DecorBase.GetAll());
    }
    public override void NotifyOfChange(object obj, object Sender = null)
    {
        UpdateList();
        base.NotifyOfChange(obj, Sender);
    }

    public override void DeleteObject()
    {
        base.DeleteObject();
        // A template is removed only when one is selected, and the selection is then cleared so it
        // no longer refers to the removed template.
        if (objectList.Holder.SelectedObject != null)
        {
            DecorBase.Templates.Remove(objectList.Holder.SelectedObject as BackgroundTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
