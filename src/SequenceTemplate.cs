/*
 * A sequence template saved as indented JSON. SaveToFile writes it to the Sequences folder under
 * the data path, named from ToString with a .seq extension, so ID intro becomes SEQ_intro.seq.
 * LoadFromFile overwrites this object's fields from a file's text.
 */
using UnityEngine;
using System.IO;

public class SequenceTemplate : Saveable
{
    public string ID;
    public string Scr;

    public string GetFileContent()
    {
        return JsonUtility.ToJson(this, true);
    }

    public void LoadFromFile(string path)
    {
        JsonUtility.FromJsonOverwrite(File.ReadAllText(path), this);
    }

    public string SaveToFile()
    {
        string fileName = Core.DataPath + "/Sequences/" + this.ToString() + ".seq";
        File.WriteAllText(fileName, GetFileContent());
        return fileName;
    }

    public override string ToString()
    {
        return "SEQ_" + ID;
    }
}
