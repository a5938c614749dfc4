/*
 * An editor panel for the technologies in a TechBase, which Start finds in the scene if
 * unassigned. New adds an empty Technology, refreshes the list and selects it. Delete removes the
 * selected technology and deselects it. Each change notice refreshes the list before passing on to
 * the base editor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TechEditor : BaseEditor
{
    public TechBase techBase;
    // Start is called before the first frame update
    void Start()
    {
        if (techBase == null)
        {
            techBase = FindObjectOfType<TechBase>();
        }
        UpdateList();
    }

    public override void NewObject()
    {
        base.NewObject();
        Technology technology = new Technology();
        techBase.Templates.Add(technology);
        UpdateList();
        objectList.SelectObject(technology);
    }

    public override void DeleteObject()
    {
        base.DeleteObject();

        if (objectList.Holder.SelectedObject != null)
        {
            techBase.Templates.Remove(objectList.Holder.SelectedObject as Technology);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }

    public override void UpdateList()
    {
        base.UpdateList();
        objectList.SendList(techBase.GetAll());
    }

    public override void NotifyOfChange(object obj, object Sender = null)
    {
        UpdateList();
        base.NotifyOfChange(obj, Sender);
    }
}
