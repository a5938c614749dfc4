/*
 * Stores string collections and saves or loads them. Each collection's SaveToFile returns a path
 * under Core.DataPath, and stripping that prefix gives the relative paths LoadDB expects.
 */
using System.Collections.Generic;
using UnityEngine;

public class StringCollectionBase : MonoBehaviour
{
    public List<StringCollection> Templates = new List<StringCollection>();

    public List<object> GetAll() { List<object> temp = new List<object>(); temp.AddRange(Templates); return temp; }

    public List<string> SaveDB()
    {
        List<string> temp = new List<string>();
        foreach (StringCollection item in Templates)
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
            StringCollection temp = new StringCollection();
            temp.LoadFromFile(filename);
            Templates.Add(temp);
        }
    }
    /// <summary>
    /// Returns the first collection with an exactly matching ID, or null.
    /// </summary>
    public StringCollection GetStringCollectionFromID(string id)
    {
        foreach (StringCollection item in Templates)
        {
            if (item.ID == id)
            {
                return item;
            }
        }
        return null;
    }
}
