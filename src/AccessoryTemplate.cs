/*
 * Template for accessory equipment: built from a generic item template, it fixes the item type to
 * Equipment, the slot type to Accessories, and prints its ID with an IT_E_A_ prefix.
 */
using System;
using UnityEngine;

public class AccessoryTemplate : EquipmentTemplate
{

    public AccessoryTemplate(ItemTemplate item) : base(item)
    {
        ItemType = global::ItemType.Equipment;
        Type = EquipmentType.Accessories;
        Conditions = item.Conditions;

    }

    public AccessoryTemplate(string s) : base(s)
    {
    }

     override public string ToString()
    {
        return "IT_E_A_"+ID;
    }

}
