/*
 * An editor panel for the space base module templates in a SpaceBaseModuleTemplateBase, found in
 * the scene if none is set. New adds a blank module, refreshes the list and selects the module.
 * Delete removes the selected module and clears the selection. Change notices refresh the list
 * before the base editor handles them.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpaceBaseModuleTemplateEditor : BaseEditor
{
    public SpaceBaseModuleTemplateBase ModuleBase;
    // Start is called before the first frame update
    void Start()
    {
        if (ModuleBase == null)
        {
            ModuleBase = FindObjectOfType<SpaceBaseModuleTemplateBase>();
        }
        UpdateList();
    }

    public override void NewObject()
    {
        base.NewObject();
        SpaceBaseModuleTemplate temp = new SpaceBaseModuleTemplate();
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
            ModuleBase.templates.Remove(objectList.Holder.SelectedObject as SpaceBaseModuleTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
