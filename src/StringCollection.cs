/*
 * A serializable, ID-keyed list of strings stored as JSON. SaveToFile writes it under
 * Core.DataPath's StringCollections folder, names the file by ID, and returns the full path.
 * LoadFromFile overwrites this object's fields from a file.
 */
using System.Collections.Generic;
using System.IO;

[System.Serializable]
public class StringCollection : Saveable
{
    public string ID;
    public List<string> Values = new List<string>();

    public string GetRandom()
    {
        // The upper bound is exclusive, so any index can be chosen; an empty list makes the access
        // throw.
        return Values[UnityEngine.Random.Range(0, Values.Count)];
    }
    public string GetFileContent() { return UnityEngine.JsonUtility.ToJson(this); }
    public virtual void LoadFromFile(string path) { UnityEngine.JsonUtility.FromJsonOverwrite(File.ReadAllText(path), this); }
    public override string ToString()
    {
        return ID;
    }
    public string SaveToFile()
    {
        string path = Core.DataPath + "/StringCollections/" + ToString() + ".stcol";
        File.WriteAllText(path, GetFileContent());
        return path;
    }
}
