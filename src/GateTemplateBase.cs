/*
 * Holds the GateTemplate list and saves or loads it as one file per template. SaveDB returns each
 * saved path with the Core.DataPath prefix removed, and LoadDB puts Core.DataPath back in front of
 * each name, so the two fit together.
 */
using System.Collections.Generic;
using UnityEngine;

public class GateTemplateBase : MonoBehaviour
{
    public List<GateTemplate> Templates;

    public List<object> GetAll()
    {
        List<object> all = new List<object>();
        all.AddRange(Templates);
        return all;
    }    

    public List<string> SaveDB()
    {
        List<string> filenames = new List<string>();

        foreach (GateTemplate template in Templates)
        {
            string filename = template.SaveToFile().Replace(Core.DataPath, "");
            filenames.Add(filename);
        }

        return filenames;
    }

    public void LoadDB(List<string> filenames)
    {
        // The list is cleared first, so afterwards it holds only the named files, in the given
        // order.
        Templates.Clear();

        foreach (string filename in filenames)
        {
            string path = Core.DataPath + filename;

            GateTemplate t = new GateTemplate();
            t.LoadFromFile(path);

            Templates.Add(t);
        }
    }
}
