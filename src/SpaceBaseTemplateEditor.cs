/*
 * Keeps the templates in the SpaceBaseBase referenced by ModuleBase, which Start searches for in
 * the scene when it is unset. New creates a blank SpaceBaseTemplate, adds it, refreshes the list
 * and selects it. Delete removes the selected template and then clears the selection. Every change
 * notice rebuilds the list before the base editor runs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Editor panel for space base templates.
/// </summary>
public class SpaceBaseTemplateEditor : BaseEditor
{
    public SpaceBaseBase ModuleBase;
    // Start is called before the first frame update
    void Start()
    {
        if (ModuleBase == null)
        {
            ModuleBase = FindObjectOfType<SpaceBaseBase>();
        }
        UpdateList();
    }

    public override void NewObject()
    {
        base.NewObject();
        SpaceBaseTemplate temp = new SpaceBaseTemplate();
        ModuleBase.templates.Add(temp);
        UpdateList();
        objectList.SelectObject(temp);
    }

    public override void UpdateList()
    {
        base.UpdateList();
        objectList.SendList(ModuleBase.GetAll());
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
            ModuleBase.templates.Remove(objectList.Holder.SelectedObject as SpaceBaseTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
