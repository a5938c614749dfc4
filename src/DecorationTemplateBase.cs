/*
 * Keeps the decoration templates and converts the list to and from the relative file paths stored
 * in DatabaseCollection's decoration index file.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DecorationTemplateBase : MonoBehaviour
{
    public List<DecorationTemplate> Templates;

    public List<object> GetAll()
    {
        List<object> List = new List<object>();
        List.AddRange(Templates);
        return List;
    }

    public List<string> SaveDB()
    {
        List<string> Lines = new List<string>();
        foreach (DecorationTemplate template in Templates)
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
            DecorationTemplate template = new DecorationTemplate();
            template.LoadFromFile(path);
            Templates.Add(template);
        }
    }
}
