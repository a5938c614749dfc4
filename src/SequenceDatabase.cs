/*
 * Stores sequence templates, saves them as paths relative to Core.DataPath and loads them back,
 * accepting both relative and full paths.
 */
using System.Collections.Generic;
using UnityEngine;

public class SequenceDatabase : MonoBehaviour
{
    public List<SequenceTemplate> Templates = new List<SequenceTemplate>();
    public List<object> GetAll() { List<object> all = new List<object>(); all.AddRange(Templates); return all; }

    public List<string> SaveDB()
    {
        List<string> paths = new List<string>();
        foreach (SequenceTemplate item in Templates)
        {
            string s = item.SaveToFile().Replace(Core.DataPath, "");
            paths.Add(s);
        }
        return paths;
    }
    public SequenceTemplate GetByID(string ID)
    {
        // The whole list is scanned and the last match is kept, so with duplicate IDs the later
        // template wins; a miss is logged and gives null.
        SequenceTemplate found = null;
        foreach(SequenceTemplate item in Templates)
        {
            if (item.ID == ID)
                found = item;
        }

        if(found is null)
        {
            Debug.Log("Sequence not found: " + ID);
        }

        return found;
    }
    public void LoadDB(List<string> filenames)
    {
        Templates.Clear();
        foreach (string item in filenames)
        {
            string filename = Core.DataPath + item;
            // A name that already contains Core.DataPath is used as it stands, so it is not
            // prefixed twice; a relative entry such as '/x' gets the prefix.
            if (item.Contains(Core.DataPath))
            {
                filename = item;
            }
            SequenceTemplate template = new SequenceTemplate();
            template.LoadFromFile(filename);
            Templates.Add(template);
        }
    }

}
