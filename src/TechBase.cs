/*
 * Stores technologies, saves and loads them through paths relative to Core.DataPath, and finds one
 * by ToString link or by ID, each giving the first match or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class TechBase : MonoBehaviour
{
    public List<Technology> Templates = new List<Technology>();
    public List<object> GetAll() { List<object> temp = new List<object>(); temp.AddRange(Templates); return temp; }

    public List<string> SaveDB()
    {
        List<string> temp = new List<string>();
        foreach (Technology item in Templates)
        {
            string s = item.SaveToFile().Replace(Core.DataPath, "");
            temp.Add(s);
        }
        return temp;
    }
    public void LoadDB(List<string> filenames)
    {
        Templates.Clear();
        foreach (string item in filenames)
        {
            string filename = Core.DataPath + item;
            Technology temp = new Technology();
            temp.LoadFromFile(filename);
            Templates.Add(temp);
        }
        // After every load, ReloadTechMap is called with an empty string if a TechProgress
        // instance exists; when there is none, this step is skipped.
        if (TechProgress.Main != null)
        {
            TechProgress.Main.ReloadTechMap("");
        }

    }
    public Technology GetTechFromLink(string link)
    {
        foreach (Technology item in Templates)
        {
            if (item.ToString() == link)
            {
                return item;
            }
        }
        return null;
    }
    public Technology GetTechFromID(string id)
    {
        foreach (Technology item in Templates)
        {
            if (item.ID == id)
            {
                return item;
            }
        }
        return null;
    }
}
