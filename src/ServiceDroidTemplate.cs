/*
 * Template for service droid equipment, adding time-after-hit and repair rate values. It sets the
 * type to Equipment and ServiceDroid, copies conditions and prints its ID with an IT_E_D_ prefix.
 */
using System;
using UnityEngine;

public class ServiceDroidTemplate : EquipmentTemplate
{
    public float MeanTimeAfterHit;
    public float SigmaTimeAfterHit;
    public float MeanRepairRate;
    public float SigmaRepairRate;
    public ServiceDroidTemplate(ItemTemplate item) : base(item)
    {
        ItemType = global::ItemType.Equipment;
        Type = EquipmentType.ServiceDroid;
        Conditions = item.Conditions;
    }

    public ServiceDroidTemplate(string s) : base(s)
    {
    }
    
    override public string ToString()
    {
        return "IT_E_D_" + ID;
    }
}
