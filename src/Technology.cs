/*
 * A serializable technology record with research progress and requirement names, saved to and
 * loaded from JSON files under Core.DataPath/Technologies; TechProgress reads its progress and
 * conditions.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class Technology :Saveable
{
    public string ID;
    public string Name;
    public string Icon;
    public string Description;
    public List<string> Requirements;
    /// <summary>
    /// A tech counts as done once ResearchDone reaches this value.
    /// </summary>
    public float ResearchNeeded = 100;
    public float ResearchDone;
    public Technology()
    {
        Requirements = new List<string>();
    }
    /// <summary>
    /// All requirements are passed to Core.Main.CheckGlobalConditions, whose answer is the result.
    /// </summary>
    public bool CheckConditions()
    {
        bool ret = true;

        return ret && Core.Main.CheckGlobalConditions(Requirements);
    }
    public string SaveToFile()
    {
        // A tech with ID "x" is written to Core.DataPath/Technologies/TECH_x.tech.
        string path = Core.DataPath + "/Technologies/" + this.ToString() + ".tech";
        System.IO.File.WriteAllText(path, GetFileContent());
        return path;
    }

    public void LoadFromFile(string path)
    {
        // Fields absent from the file keep their current values, such as the default
        // ResearchNeeded of 100.
        JsonUtility.FromJsonOverwrite(System.IO.File.ReadAllText(path), this);
    }
    public override string ToString()
    {
        return "TECH_" + this.ID;
    }
    public string GetFileContent()
    {
        return JsonUtility.ToJson(this, true);
    }
}
