/*
 * Holds space base module templates, with a first-match lookup by ToString link, another by ID,
 * and saving or loading through paths relative to Core.DataPath.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpaceBaseModuleTemplateBase : MonoBehaviour
{
    public List<SpaceBaseModuleTemplate> templates = new List<SpaceBaseModuleTemplate>();
    public List<object> GetAll() { List<object> temp = new List<object>(); temp.AddRange(templates); return temp; }
    /// <summary>
    /// Compares the template's ToString output for exact, case-sensitive equality with the link;
    /// gives null when nothing matches.
    /// </summary>
    public SpaceBaseModuleTemplate GetSpaceBaseModuleFromLink(string link)
    {
        foreach (SpaceBaseModuleTemplate item in templates)
        {
            if (item.ToString() == link)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// Compares ID with the argument; null if none.
    /// </summary>
    public SpaceBaseModuleTemplate GetSpaceBaseModuleFromID(string id)
    {
        foreach (SpaceBaseModuleTemplate item in templates)
        {
            if (item.ID == id)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// Clears the list first and prepends Core.DataPath to every entry, so entries must be in the
    /// relative form SaveDB returns; for example, '/x' loads from Core.DataPath + '/x'.
    /// </summary>
    public void LoadDB(List<string> filenames)
    {
        templates.Clear();
        foreach (string item in filenames)
        {
            string filename = Core.DataPath + item;
            SpaceBaseModuleTemplate temp = new SpaceBaseModuleTemplate();
            temp.LoadFromFile(filename);
            templates.Add(temp);
        }
    }

    /// <summary>
    /// Each template writes its own file through SaveToFile; only the returned path, minus
    /// Core.DataPath, is collected.
    /// </summary>
    public List<string> SaveDB()
    {
        List<string> temp = new List<string>();
        foreach (SpaceBaseModuleTemplate item in templates)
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
