/*
 * Edits the DecorationTemplate list of a DecorationTemplateBase, which is looked up in the scene
 * when not assigned. New and delete change DecorBase.Templates, and UpdateList then re-sends
 * DecorBase.GetAll() to objectList. NotifyOfChange refreshes the list before the base editor
 * handles the change.
 */
using UnityEngine;

public class DecorationTemplateEditor : BaseEditor
{
    public DecorationTemplateBase DecorBase;
    // Start is called before the first frame update
    void Start()
    {
        if (DecorBase== null)
        {
            DecorBase = FindObjectOfType<DecorationTemplateBase>();

        }
        UpdateList();
    }
    public override void NewObject()
    {

            // Added before base.NewObject runs.
            DecorBase.Templates.Add(new DecorationTemplate());

        base.NewObject();
       UpdateList();

    }


 
    public override void UpdateList()
    {
        base.UpdateList();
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
        // Removal runs only with a selection, which is cleared after the refresh so it no longer
        // names a removed template.
        if (objectList.Holder.SelectedObject != null)
        {
            DecorBase.Templates.Remove(objectList.Holder.SelectedObject as DecorationTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
