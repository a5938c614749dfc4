using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Item template, saved as JSON and linked by its "IT_" string; Item copies its public fields by
/// name and type.
/// </summary>
[Serializable]
public class ItemTemplate : Saveable
{
    public string ID;
    public string Name;
    public string Description;
    public ItemType ItemType;
    public float BasePrice;
    public string Series;
    public bool Stackable;
    public string Icon;
    public float MeanWeight;
    public float SigmaWeight;
    public string Tags;
    public List<string> Conditions = new List<string>();

    public ItemTemplate() {}

    public ItemTemplate(string path)
    {
        LoadFromFile(path);
    }

    /// <summary>
    /// Copies the fields of ItemTemplate only; the Conditions list is a new one.
    /// </summary>
    public ItemTemplate(ItemTemplate origin)
    {
        ID = origin.ID;
        Name = origin.Name;
        Description = origin.Description;
        ItemType = origin.ItemType;
        BasePrice = origin.BasePrice;
        Series = origin.Series;
        Stackable = origin.Stackable;
        Icon = origin.Icon;
        MeanWeight = origin.MeanWeight;
        SigmaWeight = origin.SigmaWeight;
        Tags = origin.Tags;
        Conditions = new List<string>(origin.Conditions);
    }

    public void LoadFromFile(string path)
    {
        JsonUtility.FromJsonOverwrite(File.ReadAllText(path), this);
    }

    public override string ToString()
    {
        return "IT_" + ID;
    }

    public string SaveToFile()
    {
        // The file name is ToString, which ItemTemplateBase.LoadDB reads back as the right class.
        string path = Core.DataPath + "/Items/" + ToString() + ".item_template";
        File.WriteAllText(path, GetFileContent());
        return path;
    }

    public virtual string GetFileContent()
    {
        return JsonUtility.ToJson(this, true);
    }

    public bool CheckConditions()
    {
        return Core.Main.CheckGlobalConditions(this.Conditions);
    }
}
