/*
 * Base template for all equipment. It adds slot type, durability, producer, tech level and a list
 * of modifier names to an item template, and prints its ID as EQ_ plus the ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class EquipmentTemplate : ItemTemplate
{
    public EquipmentType Type;
    public float DurabilityBase;
    public float DurabilitySigma;
    public string Producer;
    public int TechLevel;
    public List<string> Modifiers = new List<string>();
    public EquipmentTemplate(ItemTemplate item): base(item)
    {
        Conditions = item.Conditions;
        // The copy gets its own empty list, so no modifier names come over from the source item.
        Modifiers = new List<string>();
    }

    override public string ToString()
    {
        return "EQ_" + ID;
    }

    public EquipmentTemplate(string s) : base(s){}
}
