/*
 * An editor panel for the interact-only entity templates in an IOETemplateBase. New adds a blank
 * template before base.NewObject runs and leaves it unselected. Delete removes the selected
 * template and then deselects it. Each change notice refreshes the list and then passes to the
 * base editor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InteractOnlyEditor : BaseEditor
{
    /// <summary>
    /// Start fills this by a scene search when it is left unassigned.
    /// </summary>
    public IOETemplateBase IOEBase;
    // Start is called before the first frame update
    void Start()
    {
        if (IOEBase == null)
        {
            IOEBase = FindObjectOfType<IOETemplateBase>();
        }
        UpdateList();
    }

    public override void NewObject()
    {
        IOEBase.Templates.Add(new InteractOnlyEntityTemplate());
        base.NewObject();
        UpdateList();
    }

    public override void UpdateList()
    {
        base.UpdateList();
        objectList.SendList(IOEBase.GetAll());
    }

    public override void NotifyOfChange(object obj, object Sender = null)
    {
        UpdateList();
        base.NotifyOfChange(obj, Sender);
    }

    public override void DeleteObject()
    {
        base.DeleteObject();

        if (objectList.Holder.SelectedObject != null)
        {
            IOEBase.Templates.Remove(objectList.Holder.SelectedObject as InteractOnlyEntityTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
