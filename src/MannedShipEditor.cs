/*
 * An editor panel for the manned ship templates in a MannedShipBase, which Start locates in the
 * scene if it is unset. New builds a template with a fixed ID and default ship and person, then
 * selects it. Delete removes the selected template and clears the selection. Change notices
 * refresh the list before reaching the base editor.
 */
using UnityEngine;
using UnityEngine.UI;

public class MannedShipEditor : BaseEditor
{
    public MannedShipBase ShipBase;
    // Start is called before the first frame update
    void Start()
    {
        if (ShipBase == null)
        {
            ShipBase = FindObjectOfType<MannedShipBase>();
        }
        UpdateList();
    }

    public override void NewObject()
    {
        base.NewObject();
        MannedShipTemplate temp = new MannedShipTemplate();
        temp.ID = "NewMSHIP";
        // Both database lists must hold at least one template, or indexing at 0 throws.
        temp.ship = DatabaseCollection.Main.shipTemplates.Templates[0];
        temp.person = DatabaseCollection.Main.peopleTemplates.Templates[0];
        ShipBase.Templates.Add(temp);
        UpdateList();
        objectList.SelectObject(temp);
    }

    public override void UpdateList()
    {
        base.UpdateList();
        objectList.SendList(ShipBase.GetAll());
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
            ShipBase.Templates.Remove(objectList.Holder.SelectedObject as MannedShipTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
