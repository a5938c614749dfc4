/*
 * Stores the event templates, finds one by ID or picks a random one that carries a tag, and
 * converts the list to and from the relative file paths kept in DatabaseCollection's event index
 * file.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class EventTemplateBase : MonoBehaviour
{
    public List<EventTemplate> Templates;

    public List<object> GetAll()
    {
        List<object> List = new List<object>();
        List.AddRange(Templates);
        return List;
    }
    /// <summary>
    /// Returns the first template whose ID is equal, or null when none matches.
    /// </summary>
    public EventTemplate GetByID(string id)
    {
        foreach(var e in Templates)
        {
            if (e.ID == id)
                return e;
        }
        return null;
    }

    /// <summary>
    /// Gathers each template whose CheckTag accepts the tag and picks one uniformly. Random.Range
    /// with int arguments excludes the upper bound, so with 3 matches the index is 0, 1 or 2. With
    /// no matches it returns null before logging.
    /// </summary>
    public EventTemplate GetRandomWithTag(string Tag)
    {
        List<EventTemplate> list = new List<EventTemplate>();
        foreach(var e in Templates)
        {
            if(e.CheckTag(Tag))
            {
                list.Add(e);
            }
        }
        if (list.Count == 0)
            return null;
        Debug.Log("Events found with tag: " + list.Count + " where tag is " + Tag);
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    public List<string> SaveDB()
    {
        List<string> Lines = new List<string>();
        foreach (EventTemplate template in Templates)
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
            EventTemplate template = new EventTemplate();
            template.LoadFromFile(path);
            Templates.Add(template);
        }
    }
}
