/*
 * Base item: when built from a template, it copies every public field whose name and type match
 * the template's, then rolls Weight. It answers mass requests with its Weight and saves itself as
 * indented JSON of its public fields. It also builds the weight lines for the short parameter and
 * description texts.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using MoonSharp.Interpreter;

[MoonSharpUserDataAttribute]
public class Item : Requestable
{
    public ItemType itemType;

    public string Name;
    public string Description;

    public string ID;

    public float BasePrice;

    public string Series;

    public bool Stackable;
    public string Icon;
    public float Weight;
    public int Quantity = 1;

    /// <summary>
    /// Sets nothing, so fields keep their defaults, including Quantity 1.
    /// </summary>
    public Item(string descr)
    {
    }

    public virtual List<DataReturn> Request(DataRequest request)
    {
        List<DataReturn> retv = new List<DataReturn>();
        if (request is MassRequest)
        {
            MassData tempMassData = new MassData();
            tempMassData.mass = Weight;
            retv.Add(tempMassData);
        }
        return retv;
    }

    public virtual string GetItemTypeText()
    {
        return TextParser.Parse(itemType);
    }

    public virtual string SaveToFile(string ParentName, string DataPath)
    {

        string name = ParentName;

        for (int i = 0; i < 100; i++)
        {
            // Uses the first free ParentName+ID+i name for i below 100; if all are taken, the file
            // is written as ParentName.iteminst.
            if (!File.Exists(DataPath + name + ID + i.ToString() + ".iteminst"))
            {
                name = ParentName + ID + i.ToString();
                break;
            }
        }

        File.WriteAllText(DataPath + name + ".iteminst", GetContent());
        return name + ".iteminst";
    }

    public virtual string GetContent()
    {
        return JsonUtility.ToJson(this, true);
    }

    public virtual string ShortParams()
    {
        // Shows the total weight of the stack, whereas GetShortDescription shows unit weight with
        // an xN count.
        return "<Weight>     " + (Quantity * Weight).ToString();
    }

    public virtual string GetShortDescription()
    {
        string retv = "Weight: " + (Weight).ToString();
        if (Quantity > 1)
        {
            retv += " x" + (Quantity).ToString();
        }
        return retv;
    }

    public Item(ItemTemplate template)
    {
        var sfields = this.GetType().GetFields();
        var tfields = template.GetType().GetFields();

        Stackable = template.Stackable;

        itemType = template.ItemType;

        foreach (var sfield in sfields)
        {
            foreach (var tfield in tfields)
            {
                // Copied fields can overwrite the Stackable and itemType values set above; Weight
                // is always overwritten by the roll below.
                if (tfield.Name == sfield.Name && tfield.FieldType.Equals(sfield.FieldType)) { sfield.SetValue(this, tfield.GetValue(template)); }
            }
        }

        Weight = Random.Range(template.MeanWeight - template.SigmaWeight, template.MeanWeight + template.SigmaWeight);
    }
}
