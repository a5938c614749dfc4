/*
 * Connects the generic editor to a GateTemplateBase, finding one in the scene if none is assigned.
 * Creating, changing or deleting a template refreshes the object list from GateBase.GetAll.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

public class GateTemplateEditor : BaseEditor
{
    public GateTemplateBase GateBase;

    private void Start()
    {
        if (GateBase == null)
            GateBase = FindObjectOfType<GateTemplateBase>();

        UpdateList();
    }   

    public override void NewObject()
    {
        GateBase.Templates.Add(new GateTemplate());

        base.NewObject();
        UpdateList();      
    }

    public override void UpdateList()
    {
        base.UpdateList();
        objectList.SendList(GateBase.GetAll());
    }

    public override void NotifyOfChange(object obj, object Sender = null)
    {
        UpdateList();
        base.NotifyOfChange(obj, Sender);
    }

    public override void DeleteObject()
    {
        base.DeleteObject();
        // Removal runs only when something is selected. The selection is cleared after the refresh
        // so it no longer points at the removed template.
        if (objectList.Holder.SelectedObject != null)
        {
            GateBase.Templates.Remove(objectList.Holder.SelectedObject as GateTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
