/*
 * Serializable goal template, saved as indented JSON in a ".ltg" file under the data path's Goals
 * folder.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;

[System.Serializable]
public class LongTermGoalTemplate:Saveable
{
    public string ID;
    public List<ModeTemplate> templates = new List<ModeTemplate>();

    public string GetFileContent()
    {
        string json = JsonUtility.ToJson(this, true);
        return json;
    }

    public void LoadFromFile(string path)
    {
        string text = File.ReadAllText(path);
        // Overwrites this instance's fields from the file, in place.
        JsonUtility.FromJsonOverwrite(text, this);
    }

    public override  string ToString()
    {
        return "LTG_"+ID;
    }

    public string SaveToFile()
    {
        // The file name comes from ToString, so it becomes "LTG_" followed by the ID.
        string path = Core.DataPath + "/Goals/" + ToString() + ".ltg";
        File.WriteAllText(path, GetFileContent());
        return path;
    }
}
