/*
 * An editor panel for the ship templates in a ShipTemplateBase, which Start locates in the scene
 * if unset. Copy builds a new template from the selected one, adds it and selects it. Each change
 * notice first runs Check on the changed ship and refreshes the list. When a hull edit sent the
 * notice, it also rebuilds the equipment parameter. Delete removes and deselects the selected
 * ship.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipTemplateEditor : BaseEditor
{
    public ShipTemplateBase ShipBase;
    public HullTemplate oldHull;
    // Start is called before the first frame update
    void Start()
    {
        if (ShipBase == null)
        {
            ShipBase = FindObjectOfType<ShipTemplateBase>();
        }
        UpdateList();
    }

    public override void CopyObject()
    {
        base.CopyObject();
        if (objectList.Holder.SelectedObject != null)
        {
            ShipTemplate Clone = new ShipTemplate(objectList.Holder.SelectedObject as ShipTemplate);
            ShipBase.Templates.Add(Clone);
            UpdateList();
            objectList.SelectObject(Clone);
        }
        UpdateList();
    }

    public override void UpdateList()
    {
        base.UpdateList();
        objectList.SendList(ShipBase.GetAll());
    }

    public override void NotifyOfChange(object obj, object Sender = null)
    {
        (obj as ShipTemplate).Check();
        // The list refresh follows Check, so the list shows the checked state.
        UpdateList();

        // When the hull parameter sent the notice and an equipment parameter exists under this
        // panel, that parameter is rebuilt from the template's Equiped list after Check has run on
        // it.
        var equipmentParameter = GetComponentInChildren<ShipEquipmentParameter>();
        if (Sender is HullTemplateParameter && equipmentParameter != null)
        {
            equipmentParameter.Initialize("Equiped", (obj as ShipTemplate).Equiped);
        }

        // oldHull keeps the hull seen at the latest change notice.
        oldHull = (obj as ShipTemplate).Hull;
        base.NotifyOfChange(obj, Sender);
    }

    public override void DeleteObject()
    {
        base.DeleteObject();
        if (objectList.Holder.SelectedObject != null)
        {
            ShipBase.Templates.Remove(objectList.Holder.SelectedObject as ShipTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
