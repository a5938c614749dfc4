/*
 * Holds interact-only entity templates, which DatabaseCollection reads through GetAll. SaveDB
 * strips Core.DataPath from the path of each saved file, and LoadDB puts it back in front before
 * loading a new template from that path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IOETemplateBase : MonoBehaviour
{
    public List<InteractOnlyEntityTemplate> Templates;

    public List<object> GetAll()
    {
        List<object> List = new List<object>();
        List.AddRange(Templates);
        return List;
    }

    public List<string> SaveDB()
    {
        List<string> Lines = new List<string>();
        foreach (InteractOnlyEntityTemplate template in Templates)
        {
            // Save all items
            string MyPath = template.SaveToFile().Replace(Core.DataPath, "");
            Lines.Add(MyPath);
        }
        return Lines;
    }


    public void LoadDB(List<string> filenames)
    {
        Templates.Clear();
        foreach (var filename in filenames)
        {
            var path = Core.DataPath + filename;
            InteractOnlyEntityTemplate template = new InteractOnlyEntityTemplate();
            template.LoadFromFile(path);
            Templates.Add(template);
        }
    }
}
