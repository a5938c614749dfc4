/*
 * Holds long-term goal templates, finds one by ID, and converts the list to and from the relative
 * file paths in DatabaseCollection's goal index file.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LongGoalBase : MonoBehaviour
{
    public List<LongTermGoalTemplate> Templates;

    public List<object> GetAll()
    {
        List<object> List = new List<object>();
        List.AddRange(Templates);
        return List;
    }
    public List<string> SaveDB()
    {
        List<string> Lines = new List<string>();
        foreach (LongTermGoalTemplate template in Templates)
        {
            // Save all items
            string MyPath = template.SaveToFile().Replace(Core.DataPath, "");
            Lines.Add(MyPath);
        }
        return Lines;
    }

    /// <summary>
    /// Compares the ID field, not ToString; the first match wins and null means none.
    /// </summary>
    public LongTermGoalTemplate GetFromID(string s)
    {
        foreach(var t in Templates)
        {
            if (t.ID == s)
                return t;
        }
        return null;
    }
    public void LoadDB(List<string> filenames)
    {
        // Clearing first makes a reload replace the list instead of adding to it.
        Templates.Clear();
        foreach (var filename in filenames)
        {
            var path = Core.DataPath + filename;
            LongTermGoalTemplate template = new LongTermGoalTemplate();
            template.LoadFromFile(path);
            Templates.Add(template);
        }
    }
}
