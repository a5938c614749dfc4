/*
 * Template for engine equipment, adding the speed and dash-cooldown values an engine is made from.
 * It sets the item type to Equipment, copies the source's conditions and prints its ID with an
 * IT_E_E_ prefix.
 */
using System;
using UnityEngine;

[Serializable]
public class EngineTemplate : EquipmentTemplate
{
    public float ForwardSpeedBase;
    public float SidewaysSpeedBase;
    public float BackwardSpeedBase;
    public float ForwardSpeedSigma;
    public float SidewaysSpeedSigma;
    public float BackwardSpeedSigma;
    public float DashCooldown;

    public EngineTemplate(ItemTemplate item) : base(item)
    {
        ItemType = global::ItemType.Equipment;
        Conditions = item.Conditions;
    }

    override public string ToString()
    {
        return "IT_E_E_" + ID;
    }
    /// <summary>
    /// Passes the string straight to the base constructor and sets nothing of its own.
    /// </summary>
    public EngineTemplate(string s) : base(s){}

}
