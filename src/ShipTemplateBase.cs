/*
 * Holds ship templates, finds the first one whose ToString equals a link string, and saves or
 * loads the set. SaveDB returns each saved file's path with Core.DataPath stripped, which is the
 * form LoadDB expects, since LoadDB prepends Core.DataPath to each entry after clearing the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipTemplateBase : MonoBehaviour
{
    public List<ShipTemplate> Templates = new List<ShipTemplate>();

    public List<object> GetAll() { List<object> temp = new List<object>(); temp.AddRange(Templates); return temp; }
    public ShipTemplate GetShipFromLink(string link)
    {
        foreach (ShipTemplate item in Templates)
        {
            if (item.ToString() == link)
            {
                return item;
            }
        }
        return null;
    }
    public List<string> SaveDB()
    {
        List<string> temp = new List<string>();
        foreach (ShipTemplate item in Templates)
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
            ShipTemplate temp = new ShipTemplate();
            temp.LoadFromFile(filename);
            Templates.Add(temp);
        }
    }

}
