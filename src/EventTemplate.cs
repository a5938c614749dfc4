using UnityEngine;
using System.IO;

/// <summary>
/// Data-file definition of an event. It is stored as JSON under Core.DataPath/Events/ with the name
/// EV_&lt;ID&gt;.event.
/// </summary>
[System.Serializable]
public class EventTemplate : Saveable
{
    public string ID;
    public Event.EventType Type; //0 Station Event, 1 Global Event
    public string Name;
    public string Description;
    public float Distance; //Description and distance are for how it is discovered, either by rumor or by sensors.
    public string SequenceToLaunch;//Sequence to launch upon activation, for an ongoing event or one that has beginning and end sequences
    public string Modifiers; //Modifiers applied to the event subject. 
    public string InfoTranslated; //Knowledge of the event, spread via infomatriarchs.
    public string Tags; //Tags for the event
    public string TargetTags; //Tags for the event
    public string OriginTags; //Tags for the event origin.
    public string SpecialTags; //Tags that affect reactions.
    public string SpecialTags2; //Tags that affect reactions, normally target specific
    public string LTGoal; //Long Term goal acquired when interacting with the event
    public string ReactionAI; //Reaction of an AI to this event, only relevant for global and other events
    public string ReactionPlayer; //Reaction of the player upon encountering the event. For station events and local, nor relevant for global
    public string OnFinishSequence; //Follow up sequence upon resolution of the ongoing event.
    public float Duration;
    public bool Unique = false;
    public int Priority = 0;
    public EmotionalVector source;
    public EmotionalVector response1;
    public EmotionalVector response2;

    public string SaveToFile() //Save to json
    {
        string dir = Core.DataPath + "/Events/";

        // For example, ID "raid1" is written to Events/EV_raid1.event. The directory must already
        // exist, because WriteAllText does not create it.
        string output = dir + ToString() + ".event"; //Writes the file to a proper directory deriving from the ID

        File.WriteAllText(output, GetFileContent());

        return output;
    }
    public string GetFileContent() {
        return JsonUtility.ToJson(this, true);
    }

    public void LoadFromFile(string path){ //Load from a file path
        // Overwrites only the fields present in the JSON. Fields missing from the file keep their
        // current values.
        JsonUtility.FromJsonOverwrite(File.ReadAllText(path), this); //Get json from the text at the file path
    }

    public override string ToString() { //String representation of the file to make the file name
        return "EV_" + ID;
    }

    /// <summary>
    /// Exact match against |-separated entries. Tags "a|b" matches "b" but not "a|b". Throws if
    /// Tags is null.
    /// </summary>
    public bool CheckTag(string tag){
        string[] tags = Tags.Split('|');
        foreach (string s in tags){
            if (s == tag){
                return true;
            }
        }
        return false;
    }
}
