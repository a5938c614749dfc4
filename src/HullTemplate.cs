/*
 * Ship hull template that is saved and loaded as indented JSON through JsonUtility. It counts and
 * indexes its equipment slots, checks global conditions through Core, and builds a description
 * text for display. Its file name and link both come from ToString, so the ID decides where it is
 * stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HullTemplate : Saveable,Linkable
{
    public string ID;
    public string Name;
    public string Description;
    public string Producer;
    public string Series;
    
    public int Space;
    public int SpaceSigma;

    public int BasePrice;
    public int TechLevel;
    public float Armor;
    public float ArmorSigma;
    public int Weight;
    public string Image;
    public string BackgroundDialog;
    public float MaxHealth;
    public string Tags;
    
    
    public List<EquipmentType> Slots = new List<EquipmentType>();
    public List<EquipmentType> AdditionalSlots = new List<EquipmentType>();
    public List<string> Conditions;

    public HullTemplate() {
        Conditions = new List<string>();
    }

    /// <summary>
    /// Counts regular and additional slots together.
    /// </summary>
    public int CountSlots()
    {
        return Slots.Count + AdditionalSlots.Count;
    }

    /// <summary>
    /// Indexes Slots first, then AdditionalSlots; e.g. with 2 slots and 1 additional, i = 2 gives
    /// the additional slot and i = 3 or more gives Engine. A negative i passes the check and makes
    /// the list indexer throw.
    /// </summary>
    public EquipmentType GetSpecificSlot(int i)
    {
        List<EquipmentType> types = new List<EquipmentType>();
        types.AddRange(Slots);
        types.AddRange(AdditionalSlots);
        if (i < types.Count)
        {
            return types[i];
        }
        return EquipmentType.Engine;
    }

    /// <summary>
    /// MemberwiseClone is shallow, so the clone shares the Slots, AdditionalSlots and Conditions
    /// lists with this hull.
    /// </summary>
    public HullTemplate Clone()
    {
        return this.MemberwiseClone() as HullTemplate;
    }

    /// <summary>
    /// Fields present in the JSON overwrite this instance; fields missing from it keep their
    /// current values.
    /// </summary>
    public void LoadFromFile(string path)
    {
        string s = System.IO.File.ReadAllText(path);
        JsonUtility.FromJsonOverwrite(s,this);
    }

    public override string ToString()
    {
        return "H_" + ID;
    }

    public string SaveToFile()
    {
        // With ID "x" the path is Core.DataPath + "/Hulls/H_x.hull_template".
        string path = Core.DataPath + "/Hulls/" + ToString() + ".hull_template";
        System.IO.File.WriteAllText(path,GetFileContent());
        return path;
    }

    public virtual string GetFileContent()
    {
        return JsonUtility.ToJson(this,true);
    }

    public Type GetDataBaseType()
    {
        return typeof(HullTemplateBase);
    }

    public string GetLink()
    {
        return ToString();
    }

    /// <summary>
    /// Passes only if Core.Main accepts every condition string in the list.
    /// </summary>
    public bool CheckConditions()
    {
        bool res = true;
        return (res && Core.Main.CheckGlobalConditions(this.Conditions));
    }

    /// <summary>
    /// Lists weight, repair and a count of each equipment type in EquipmentType order, then appends
    /// Description unless NoDescr is set. Only Slots are counted here, not AdditionalSlots. The
    /// text goes through TextParser.Parse before it is returned.
    /// </summary>
    public string GenerateDescription(bool NoDescr = false)
    {
        string descr = "";
        descr += "<Weight>    " + Weight.ToString() + "   ";
        descr += "<Repair>   " + MaxHealth.ToString() + "\n";
        descr += "Equipment slots:\n";
        foreach (EquipmentType value in Enum.GetValues(typeof(EquipmentType)))
        {
            int count = 0;
            foreach (var t in Slots)
            {
                if (t == value)
                {
                    count++;
                }
            }
            // Types with no slot are left out, so a hull with two Weapon slots shows only "+Weapon
            // x2".
            if (count > 0)
            {
                descr += "   +" + value.ToString() + " x" + count.ToString() + "\n";
            }
        }
        if (!NoDescr)
        {
            descr += Description;
        }
        return TextParser.Parse(descr);
    }
}
