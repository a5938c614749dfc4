/*
 * Serializable sale offer for a ship hull, built from a HullTemplate with randomized space and
 * armor, that can describe itself for the shop.
 */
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
    public static HullToSell GenerateFromTemplate (HullTemplate template)
    {
        // Space uses the integer Random.Range, whose upper bound is excluded, so Space 10 with
        // sigma 2 gives 8 to 11. Armor uses the float version, which includes both bounds. Slots
        // shares the template's list rather than copying it, and TechLevel and AdditionalSlots
        // keep their defaults.
        return new HullToSell()
        {
            origHull = template,
            ID = template.ID,
            Name = template.Name,
            Description = template.Description,
            Producer = template.Producer,
            Series = template.Series,
            Space = UnityEngine.Random.Range(template.Space-template.SpaceSigma, template.Space + template.SpaceSigma),
            Price = template.BasePrice,
            Armor = UnityEngine.Random.Range(template.Armor - template.ArmorSigma, template.Armor + template.ArmorSigma),
            Weight = template.Weight,
            Image = template.Image,
            BackgroundDialog = template.BackgroundDialog,
            MaxHealth = template.MaxHealth,
            Slots = template.Slots,
        };
    }

    public string GenerateDescription()
    {
        string descr = "";

        descr += "<Weight>    " + Weight.ToString() + "   ";
        descr += "<Repair>   " + MaxHealth.ToString() + "\n";
        descr += "Equipment slots:\n";
        // Slot counts are listed in the enum's declaration order, and types with no slot are left
        // out. A Slots list holding one type twice gives a single line ending in x2.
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
