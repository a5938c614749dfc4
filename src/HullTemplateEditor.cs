/*
 * An editor panel for the hull templates held by a HullTemplateBase, which Start finds in the
 * scene if none is assigned. Copy adds a clone of the selected template to the base and selects
 * it. Delete removes the selected template and clears the selection. Each change notice rebuilds
 * the list before the base editor handles it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HullTemplateEditor : BaseEditor
{
    public HullTemplateBase HullBase;
    // Start is called before the first frame update
    void Start()
    {
        if (HullBase == null)
        {
            HullBase = FindObjectOfType<HullTemplateBase>();
        }
        UpdateList();
    }



    public override void CopyObject()
    {
        base.CopyObject();
        // base.CopyObject runs first, and nothing is cloned when no object is selected.
        if (objectList.Holder.SelectedObject != null)
        {
            HullTemplate Clone = (objectList.Holder.SelectedObject as HullTemplate).Clone();
            HullBase.templates.Add(Clone);
            UpdateList();
            objectList.SelectObject(Clone);
        }
        UpdateList();
    }

    public override void UpdateList()
    {
        base.UpdateList();
        objectList.SendList(HullBase.GetAll());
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
            HullBase.templates.Remove(objectList.Holder.SelectedObject as HullTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
