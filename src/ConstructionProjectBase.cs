/*
 * Keeps construction project templates using the same file scheme as AdventureBase. SaveDB lets
 * each template write its file and returns the paths relative to Core.DataPath. LoadDB rebuilds
 * the list from such paths.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConstructionProjectBase : MonoBehaviour
{
    /// <summary>
    /// Not created here, so every method needs it assigned before it is called.
    /// </summary>
    public List<ConstructionProjectTemplate> Templates;

    public List<object> GetAll()
    {
        List<object> objects = new List<object>();
        // Returns a new list, so callers can change it without touching Templates.
        objects.AddRange(Templates);
        return objects;
    }

    public List<string> SaveDB()
    {
        List<string> result = new List<string>();

        foreach(ConstructionProjectTemplate cpt in Templates)
        {
            string filename = cpt.SaveToFile().Replace(Core.DataPath, "");
            result.Add(filename);
        }

        return result;
    }

    public void LoadDB(List<string> filenames)
    {
        // Clearing first makes a load replace the templates rather than add to them.
        Templates.Clear();

        foreach (string filename in filenames)
        {
            string name = Core.DataPath + filename;

            ConstructionProjectTemplate cpt = new ConstructionProjectTemplate();
            cpt.LoadFromFile(name);

            Templates.Add(cpt);
        }
    }
}
