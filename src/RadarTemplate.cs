using System;
using UnityEngine;

/// <summary>
/// Radar stats for distance and accuracy, each as a mean plus a sigma spread.
/// </summary>
public class RadarTemplate : EquipmentTemplate
{
    public float MeanDistance;
    public float SigmaDistance;
    public float MeanAccuracy;
    public float SigmaAccuracy;

    public RadarTemplate(ItemTemplate item) : base(item)
    {
        // Marks the template as Radar equipment and takes the source item's conditions.
        ItemType = global::ItemType.Equipment;
        Type = EquipmentType.Radar;
        Conditions = item.Conditions;
    }

    public RadarTemplate(string s) : base(s)
    {
    }

     override public string ToString()
    {
        // Radar link prefix, e.g. ID "x" gives "IT_E_R_x".
        return "IT_E_R_" + ID;
    }

}
