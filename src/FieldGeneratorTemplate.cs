/*
 * Template for shield generator equipment, adding recharge capacity, time and rate values. Built
 * from a generic item template, it sets the type to Equipment and ShieldGenerator, copies
 * conditions and prints its ID with an IT_E_G_ prefix.
 */
using System;
using UnityEngine;

public class FieldGeneratorTemplate : EquipmentTemplate
{
    public float MeanRechargeCapacity;
    public float SigmaRechargeCapacity;
    public float MeanRechargeTime;
    public float SigmaRechargeTime;
    public float MeanRechargeRate;
    public float SigmaRechargeRate;
    public FieldGeneratorTemplate(ItemTemplate item) : base(item)
    {
        ItemType = global::ItemType.Equipment;
        Type = EquipmentType.ShieldGenerator;
        Conditions = item.Conditions;
    }

    public FieldGeneratorTemplate(string s) : base(s)
    {
    }

     override public string ToString()
    {
        return "IT_E_G_" + ID;
    }

}
