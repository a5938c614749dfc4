/*
 * Holds the background templates and saves or loads them as a set of files whose names are kept
 * relative to Core.DataPath.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundTemplateBase : MonoBehaviour
{
    public  List<BackgroundTemplate> Templates;

    public  List<object> GetAll()
    {
        List<object> result = new List<object>();

        result.AddRange(Templates);

        return result;
    }
    public List<string> SaveDB()
    {
        List<string> files = new List<string>();

        foreach (BackgroundTemplate background in Templates)
        {
            // Core.DataPath is removed from the saved path, so the stored name is relative; LoadDB
            // adds the prefix back.
            string filename = background.SaveToFile().Replace(Core.DataPath,"");
            files.Add(filename);
        }
        return files;
    }
    public void LoadDB(List<string> filenames)
    {
        // Loading replaces the list rather than merging, and a name with no file on disk is
        // skipped without error.
        Templates.Clear();

        foreach (string s in filenames)
        {
            string path = Core.DataPath + s;
            if (System.IO.File.Exists(path))
            {
                BackgroundTemplate background = new BackgroundTemplate();
                background.LoadFromFile(path);
                Templates.Add(background);
            }
        }
    }
}
