/*
 * Holds hull templates, finds one by its ToString link, and converts the list to and from the
 * relative file paths stored in DatabaseCollection's hull index file.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class HullTemplateBase : MonoBehaviour
{
    public List<HullTemplate> templates = new List<HullTemplate>();


    public List<object> GetAll()
    {
        List<object> List = new List<object>();
        List.AddRange(templates);
        return List;
    }

    /// <summary>
    /// Compares ToString, not an ID field; returns the first equal template, or null when none
    /// matches.
    /// </summary>
    public HullTemplate GetHullFromLink(string link)
    {
        foreach (var template in templates)
        {
            if (template.ToString() == link)
                return template;
        }
        return null;
    }

    public void LoadDB(List<string> filenames)
    {
        templates.Clear();
        foreach(var filename in filenames)
        {
            var path = Core.DataPath + filename;
            HullTemplate template = new HullTemplate();
            template.LoadFromFile(path);
            templates.Add(template);
        }
    }

    public List<string> SaveDB()
    {
        List<string> Lines = new List<string>();
        foreach (HullTemplate template in templates)
        {
            // Save all items
            string MyPath = template.SaveToFile().Replace(Core.DataPath, "");
            Lines.Add(MyPath);
        }
        return Lines;
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
