/*
 * Stores quest templates with the shared relative-path save and load scheme, and finds a template
 * by exact ID, returning the first match or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestTemplateBase : MonoBehaviour
{
    public List<QuestTemplate> Templates = new List<QuestTemplate>();

    public List<object> GetAll() { List<object> temp = new List<object>(); temp.AddRange(Templates); return temp; }
    public List<string> SaveDB()
    {
        List<string> temp = new List<string>();
        foreach (QuestTemplate item in Templates)
        {
            string s = item.SaveToFile().Replace(Core.DataPath, "");
            temp.Add(s);
        }
        return temp;
    }
    public QuestTemplate GetByID(string ID)
    {
        foreach(QuestTemplate item in Templates)
        {
            if (item.ID == ID)
                return item;
        }
        return null;
    }
    public QuestTemplate GetRandomByTag(string Tag)
    {
        return null;
    }
    public void LoadDB(List<string> filenames)
    {
        // The list is cleared before loading, so an exception from one file leaves only the
        // templates read before it.
        Templates.Clear();
        foreach (string item in filenames)
        {
            string filename = Core.DataPath + item;
            QuestTemplate temp = new QuestTemplate();
            temp.LoadFromFile(filename);
            Templates.Add(temp);
        }
    }

}
