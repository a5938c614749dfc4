/*
 * An editor panel for the item templates in an ItemTemplateBase, with new, copy and delete.
 * NotifyOfChange also keeps each template's class in step with its type fields. When an edit
 * changes ItemType or EquipmentType, the template is rebuilt as the matching class through that
 * class's constructor taking an ItemTemplate. The rebuilt template replaces the old object in the
 * base and is selected, and the list is rebuilt after each swap so it shows the new object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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

    public override void NotifyOfChange(object obj, object Sender = null)
    {
        UpdateList();
        base.NotifyOfChange(obj, Sender);

        // At most one block below runs for one change: the downgrade returns, and the others
        // test distinct types.
        if (obj is EquipmentTemplate)
        {
            // An equipment template whose ItemType is no longer Equipment is turned back into a
            // plain ItemTemplate.
            if ((obj as EquipmentTemplate).ItemType != ItemType.Equipment)
            {
                // The replacement is selected while the old object is still in the base. It is
                // then added at the end of the list rather than at the old position.
                ItemTemplate replacement = new ItemTemplate(obj as ItemTemplate);
                objectList.SelectObject(replacement);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add(replacement);
                UpdateList();
                return;
            }

            // Each of these checks rebuilds a template whose EquipmentType names a class it is not
            // yet. For example, setting Type to Weapon on an EngineTemplate produces a
            // WeaponTemplate.
            if (!(obj is EngineTemplate) && (obj as EquipmentTemplate).Type == EquipmentType.Engine)
            {
                EngineTemplate replacement = new EngineTemplate(obj as ItemTemplate);
                objectList.SelectObject(replacement);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add(replacement);
                UpdateList();
            }

            if (!(obj is WeaponTemplate) && (obj as EquipmentTemplate).Type == EquipmentType.Weapon)
            {
                WeaponTemplate replacement = new WeaponTemplate(obj as ItemTemplate);
                objectList.SelectObject(replacement);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add(replacement);
                UpdateList();
            }

            if (!(obj is ServiceDroidTemplate) && (obj as EquipmentTemplate).Type == EquipmentType.ServiceDroid)
            {
                ServiceDroidTemplate replacement = new ServiceDroidTemplate(obj as ItemTemplate);
                objectList.SelectObject(replacement);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add(replacement);
                UpdateList();
            }

            if (!(obj is FieldGeneratorTemplate) && (obj as EquipmentTemplate).Type == EquipmentType.ShieldGenerator)
            {
                FieldGeneratorTemplate replacement = new FieldGeneratorTemplate(obj as ItemTemplate);
                objectList.SelectObject(replacement);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add(replacement);
                UpdateList();
            }

            if (!(obj is AccessoryTemplate) && (obj as EquipmentTemplate).Type == EquipmentType.Accessories)
            {
                AccessoryTemplate replacement = new AccessoryTemplate(obj as ItemTemplate);
                objectList.SelectObject(replacement);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add(replacement);
                UpdateList();
            }

            if (!(obj is RadarTemplate) && (obj as EquipmentTemplate).Type == EquipmentType.Radar)
            {
                RadarTemplate replacement = new RadarTemplate(obj as ItemTemplate);
                objectList.SelectObject(replacement);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add(replacement);
                UpdateList();
            }
        }
        else
        if (obj is ItemTemplate)
        {
            // A plain item whose ItemType becomes Equipment is always rebuilt as an
            // EngineTemplate, whatever its EquipmentType holds.
            if (!(obj is EquipmentTemplate) && (obj as ItemTemplate).ItemType == ItemType.Equipment)
            {
                EngineTemplate replacement = new EngineTemplate(obj as ItemTemplate);
                objectList.SelectObject(replacement);
                ItemBase.templates.Remove(obj as ItemTemplate);
                ItemBase.templates.Add(replacement);
                UpdateList();
            }
        }
    }

    public override void NewObject()
    {
        base.NewObject();
        // Unlike Copy, New selects the template before the list refresh.
        ItemTemplate template = new ItemTemplate();
        ItemBase.templates.Add(template);
        objectList.SelectObject(template);
        UpdateList();
    }

    public override void CopyObject()
    {
        base.CopyObject();
        if (objectList.Holder.SelectedObject != null)
        {
            // Activator builds the clone from the selected object's runtime type and passes the
            // object to that type's constructor, so a WeaponTemplate copies as a WeaponTemplate.
            // If the type has no constructor matching that argument, the call throws.
            ItemTemplate Clone = (ItemTemplate)System.Activator.CreateInstance(objectList.Holder.SelectedObject.GetType(), objectList.Holder.SelectedObject);
            // The original's JSON is then written over the clone, so every serialized field ends
            // up equal to the original's.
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
            // The cast yields null for a non-item selection, and removing null leaves the base
            // unchanged.
            ItemBase.templates.Remove(objectList.Holder.SelectedObject as ItemTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }

    void Update()
    {
    }
}
