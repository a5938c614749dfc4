using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Editor panel for item templates; it also swaps a template for an instance of the matching
/// subclass when its type fields change.
/// </summary>
public class ItemEditor : BaseEditor
{
    public ItemTemplateBase ItemBase;
    // Start is called before the first frame update
    void Start()
    {
        if (ItemBase == null)
        {
            ItemBase = FindObjectOfType<ItemTemplateBase>();
        }
        UpdateList();
    }

    public override void UpdateList()
    {
        base.UpdateList();

        objectList.SendList(ItemBase.GetFullList());
    }

    /// <summary>
    /// The list is refreshed first, then each check below replaces obj with a new template of the
    /// class its ItemType or EquipmentType calls for. The new object is selected, the old one is
    /// removed, and the new one is appended at the end of the list, so its position changes.
    /// </summary>
    public override void NotifyOfChange(object obj, object Sender = null)
    {
        UpdateList();
        base.NotifyOfChange(obj, Sender);

        // At most one block below runs for one change: the downgrade returns, and the others
        // test distinct types.
        if (obj is EquipmentTemplate)
        {
            // An equipment template whose ItemType is no longer Equipment goes back to a plain
            // ItemTemplate.
            if ((obj as EquipmentTemplate).ItemType != ItemType.Equipment)
            {
                ItemTemplate t1 = new ItemTemplate(obj as ItemTemplate);
                int ind = ItemBase.templates.IndexOf(obj as ItemTemplate);
                objectList.SelectObject(t1);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add(t1);
                UpdateList();
                return;
            }

            if (!(obj is EngineTemplate) && (obj as EquipmentTemplate).Type == EquipmentType.Engine)
            {
                EngineTemplate t2 = new EngineTemplate(obj as ItemTemplate);
                int ind = ItemBase.templates.IndexOf(obj as ItemTemplate);
                objectList.SelectObject(t2);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add((ItemTemplate)t2);
                UpdateList();
            }

            if (!(obj is WeaponTemplate) && (obj as EquipmentTemplate).Type == EquipmentType.Weapon)
            {
                WeaponTemplate t2 = new WeaponTemplate(obj as ItemTemplate);
                int ind = ItemBase.templates.IndexOf(obj as ItemTemplate);
                objectList.SelectObject(t2);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add((ItemTemplate)t2);
                UpdateList();
            }

            if (!(obj is ServiceDroidTemplate) && (obj as EquipmentTemplate).Type == EquipmentType.ServiceDroid)
            {
                ServiceDroidTemplate t2 = new ServiceDroidTemplate(obj as ItemTemplate);
                int ind = ItemBase.templates.IndexOf(obj as ItemTemplate);
                objectList.SelectObject(t2);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add((ItemTemplate)t2);
                UpdateList();
            }

            if (!(obj is FieldGeneratorTemplate) && (obj as EquipmentTemplate).Type == EquipmentType.ShieldGenerator)
            {
                FieldGeneratorTemplate t2 = new FieldGeneratorTemplate(obj as ItemTemplate);
                int ind = ItemBase.templates.IndexOf(obj as ItemTemplate);
                objectList.SelectObject(t2);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add((ItemTemplate)t2);
                UpdateList();
            }

            if (!(obj is AccessoryTemplate) && (obj as EquipmentTemplate).Type == EquipmentType.Accessories)
            {
                AccessoryTemplate t2 = new AccessoryTemplate(obj as ItemTemplate);
                int ind = ItemBase.templates.IndexOf(obj as ItemTemplate);
                objectList.SelectObject(t2);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add((ItemTemplate)t2);
                UpdateList();
            }

            if (!(obj is RadarTemplate) && (obj as EquipmentTemplate).Type == EquipmentType.Radar)
            {
                RadarTemplate t2 = new RadarTemplate(obj as ItemTemplate);
                int ind = ItemBase.templates.IndexOf(obj as ItemTemplate);
                objectList.SelectObject(t2);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add((ItemTemplate)t2);
                UpdateList();
            }
        }
        else
        if (obj is ItemTemplate)
        {
            // A plain item switched to Equipment becomes an EngineTemplate. Its EquipmentType is
            // then corrected on a later change.
            if (!(obj is EquipmentTemplate) && (obj as ItemTemplate).ItemType == ItemType.Equipment)
            {
                EngineTemplate t2 = new EngineTemplate(obj as ItemTemplate);
                int ind = ItemBase.templates.IndexOf(obj as ItemTemplate);
                objectList.SelectObject(t2);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add((ItemTemplate)t2);
                UpdateList();
            }
        }
    }

    /// <summary>
    /// Selects the new item before refreshing the list, unlike the other editors.
    /// </summary>
    public override void NewObject()
    {
        base.NewObject();
        ItemTemplate n = new ItemTemplate();
        ItemBase.templates.Add(n);
        objectList.SelectObject(n);
        UpdateList();
    }

    public override void CopyObject()
    {
        base.CopyObject();
        if (objectList.Holder.SelectedObject != null)
        {
            ItemTemplate Clone = (ItemTemplate)System.Activator.CreateInstance(objectList.Holder.SelectedObject.GetType(), objectList.Holder.SelectedObject);
            JsonUtility.FromJsonOverwrite((objectList.Holder.SelectedObject as ItemTemplate).GetFileContent(), Clone);
            ItemBase.templates.Add(Clone);
            UpdateList();
            objectList.SelectObject(Clone);
        }
        UpdateList();
    }

    public override void DeleteObject()
    {
        base.DeleteObject();

        if (objectList.Holder.SelectedObject != null)
        {
            ItemBase.templates.Remove(objectList.Holder.SelectedObject as ItemTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }

    /// <summary>
    /// Unity calls this every frame; it is empty.
    /// </summary>
    void Update()
    {
    }
}
