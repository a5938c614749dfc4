/*
 * Holds the manned ship templates, finds the first one whose ToString equals a link string, and
 * saves or loads the whole set. SaveDB writes each template and strips Core.DataPath from the
 * returned path. LoadDB clears the list and prepends Core.DataPath to each entry, so a list from
 * SaveDB can be fed straight back to LoadDB.
 */
using System.Collections.Generic;
using UnityEngine;

public class MannedShipBase : MonoBehaviour
{
    public List<MannedShipTemplate> Templates;
    public List<object> GetAll() { List<object> temp = new List<object>(); temp.AddRange(Templates); return temp; }
    public MannedShipTemplate GetMannedShipFromLink(string link)
    {
        foreach (MannedShipTemplate item in Templates)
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
        foreach (MannedShipTemplate item in Templates)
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
            MannedShipTemplate temp = new MannedShipTemplate();
            temp.LoadFromFile(filename);
            Templates.Add(temp);
        }
    }

}
