/*
 * Keeps the mob base templates in a list. SaveDB returns each written file's path with
 * Core.DataPath removed. LoadDB rebuilds the list from such relative paths, discarding what it
 * held before.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class MobBaseBase : MonoBehaviour
{
    public List<MobBaseTemplate> Templates;
    public List<object> GetAll() { List<object> temp = new List<object>(); temp.AddRange(Templates); return temp; }
    public List<string> SaveDB()
    {
        List<string> temp = new List<string>();
        foreach (MobBaseTemplate item in Templates)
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
            MobBaseTemplate temp = new MobBaseTemplate();
            temp.LoadFromFile(filename);
            Templates.Add(temp);
        }
    }

}
