/*
 * Edits the ConstructionProjectTemplate list of a ConstructionProjectBase, which is looked up in
 * the scene when not assigned. New and delete change DecorBase.Templates, and UpdateList then
 * re-sends DecorBase.GetAll() to objectList. NotifyOfChange refreshes the list before passing the
 * change to the base editor.
 */
using UnityEngine;

public class ConstructionProjectEditor : BaseEditor
{
    public ConstructionProjectBase DecorBase;
    // Start is called before the first frame update
    void Start()
    {
        if (DecorBase == null)
        {
            DecorBase = FindObjectOfType<ConstructionProjectBase>();

        }
        UpdateList();
    }

    public override void NewObject()
    {

        // The template is added before base.NewObject runs.
        DecorBase.Templates.Add(new ConstructionProjectTemplate());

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
        // Removal runs only with a selection, which is cleared after the refresh.
        if (objectList.Holder.SelectedObject != null)
        {
            DecorBase.Templates.Remove(objectList.Holder.SelectedObject as ConstructionProjectTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
