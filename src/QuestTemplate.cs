/*
 * Quest template data loaded from and saved to JSON files under Core.DataPath/Quests, named by its
 * ToString value; Quest objects read these fields when they are built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
public class QuestTemplate :Saveable
{
    public QuestType Type;
    public float TimeToComplete;
    public string ID;
    public string Name;
    public string Description;
    public string Objective;
    public float Reward;
    public string ObjectInQuestion;
    public string Condition;
    public string TechProgress;
    public string OnFinish;
    public List<String> Tags = new List<string>();
    public string SequenceOnStart, SequenceOnFinish;
    public string EventOnFinish;

    public string GetFileContent()
    {
        // Pretty-printed JSON of all serializable fields, as written by SaveToFile.
        return JsonUtility.ToJson(this,true);
    }
    public void LoadFromFile(string path)
    {
        // Fields absent from the file keep their current values, and Tags stays the list created
        // above.
        JsonUtility.FromJsonOverwrite(System.IO.File.ReadAllText(path), this);
    }
    public override string ToString()
    {
        return "QUEST_"+ID;
    }

    public string SaveToFile()
    {
        // A template with ID "x" is written to Core.DataPath/Quests/QUEST_x.quest.
        string path = Core.DataPath + "/Quests/"+this.ToString()+".quest";
        System.IO.File.WriteAllText(path, GetFileContent());
        return path;
    }
}
