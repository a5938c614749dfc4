/*
 * An Adventure is a graph of Locations linked by Transitions, saved as indented JSON and loaded
 * back with Unity's JsonUtility. Each Location has description text, optional extra state texts
 * and outgoing transitions, and each transition has condition, action and destination strings.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[System.Serializable]
public class Adventure : Saveable
{
    public string ID = "";
    public string EntryPoint;
    public string ExitPoint = "Finish";
    public List<Location> Locations = new List<Location>();

    public string GetFileContent()
    {
        return JsonUtility.ToJson(this, true);
    }
    public void LoadFromFile(string path)
    {
        string json = File.ReadAllText(path);

        // FromJsonOverwrite fills this existing instance, so any field absent from the JSON keeps
        // its current value.
        JsonUtility.FromJsonOverwrite(json, this);
    }

    public string SaveToFile()
    {
        // The file name comes from ToString, so an ID of "x" saves as "ADV_x.adv" in the
        // Adventures folder under Core.DataPath.
        string path = Core.DataPath + "/Adventures/" + ToString() + ".adv";
        File.WriteAllText(path, GetFileContent());

        return path;
    }

    public override string ToString()
    {
        return "ADV_" + ID;
    }
}

[System.Serializable]
public class Location
{
    public string ID;
    public string Description;
    public string Illustration;

    public List<Transition> Transitions = new List<Transition>();
    public List<string> States = new List<string>();
}

[System.Serializable]
public class Transition
{
    public string Destination;
    public string Condition;
    public string Description;
    public string Action;
}
