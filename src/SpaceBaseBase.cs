/*
 * Holds space base templates with two lookups, by ToString link text or by ID, each returning the
 * first match or null. It also follows the shared save and load scheme: SaveDB yields paths with
 * Core.DataPath removed, and LoadDB prepends it again after clearing the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpaceBaseBase : MonoBehaviour
{
    public List<SpaceBaseTemplate> templates = new List<SpaceBaseTemplate>();
    public List<object> GetAll() { List<object> temp = new List<object>(); temp.AddRange(templates); return temp; }
    public SpaceBaseTemplate GetSpaceBaseFromLink(string link)
    {
        foreach (SpaceBaseTemplate item in templates)
        {
            if (item.ToString() == link)
            {
                return item;
            }
        }
        return null;
    }
    public SpaceBaseTemplate GetSpaceBaseFromID(string id)
    {
        foreach (SpaceBaseTemplate item in templates)
        {
            if (item.ID == id)
            {
                return item;
            }
        }
        return null;
    }
    public void LoadDB(List<string> filenames)
    {
        // Each path is loaded into a new template, so entries are rebuilt, not updated in place;
        // an exception from LoadFromFile leaves the list only partly filled.
        templates.Clear();
        foreach (string item in filenames)
        {
            string filename = Core.DataPath + item;
            SpaceBaseTemplate temp = new SpaceBaseTemplate();
            temp.LoadFromFile(filename);
            templates.Add(temp);
        }
    }

    public List<string> SaveDB()
    {
        List<string> temp = new List<string>();
        foreach (SpaceBaseTemplate item in templates)
        {
            string s = item.SaveToFile().Replace(Core.DataPath, "");
            temp.Add(s);
        }
        return temp;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
