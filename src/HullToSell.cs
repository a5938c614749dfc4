using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class HullToSell
{
    public string ID;
    public string Name;
    public string Description;
    public string Producer;
    public string Series;
    public int Space;
    public int Price;
    public int TechLevel;
    public float Armor;
    public int Weight;
    public string Image;
    public string BackgroundDialog;
    public float MaxHealth;

    public HullTemplate origHull;

    public List<EquipmentType> Slots = new List<EquipmentType>();
    public List<EquipmentType> AdditionalSlots = new List<EquipmentType>(); 
    /// <summary>
    /// Builds a priced offer from a template, randomising Space and Armor around the template
    /// values.
    /// </summary>
    public static HullToSell GenerateFromTemplate (HullTemplate tlt)
    {
        HullToSell hl = new HullToSell()
        {
            origHull = tlt,
            ID = tlt.ID,
            Name = tlt.Name,
            Description = tlt.Description,
            Producer = tlt.Producer,
            Series = tlt.Series,
            Space = UnityEngine.Random.Range(tlt.Space-tlt.SpaceSigma, tlt.Space + tlt.SpaceSigma),
            Price = tlt.BasePrice,
            Armor = UnityEngine.Random.Range(tlt.Armor - tlt.ArmorSigma, tlt.Armor + tlt.ArmorSigma),
            Weight = tlt.Weight,
            Image = tlt.Image,
            BackgroundDialog = tlt.BackgroundDialog,
            MaxHealth = tlt.MaxHealth,
            Slots = tlt.Slots,
        };

        return hl;
    }

    public string GenerateDescription()
    {
        string descr = "";

        descr += "<Weight>    " + Weight.ToString() + "   ";
        descr += "<Repair>   " + MaxHealth.ToString() + "\n";
        descr += "Equipment slots:\n";
        // Groups the slots by type in enum order, e.g. three weapon slots give one line "+Weapon
        // x3".
        foreach (EquipmentType set in System.Enum.GetValues(typeof(EquipmentType)))
        {
            int count = 0;
            foreach (EquipmentType st in Slots)
            {
                if (st == set)
                {
                    count++;
                }
            }
            if (count > 0)
            {
                descr += "   +" + set.ToString() + " x" + count.ToString() + "\n";
            }
        }
        descr += "\n" + Description;
        return TextParser.Parse(descr);
    }
}
