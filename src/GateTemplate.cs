/*
 * Gate entity template holding a destination, labels, a target map and a gate state; it loads by
 * overwriting its fields from JSON and links as SG_ plus ID.
 */
using System;
using UnityEngine;
using System.IO;

[Serializable]
public class GateTemplate : EntityTemplate
{
    public string Destination;
    public string Label;
    public string MapToGo;
    public string MapLabel;
    public GateEntity.GateState State;

    /// <summary>
    /// MapLabel, Tags and Scale are not copied, so the copy keeps their defaults.
    /// </summary>
    public GateTemplate(GateTemplate origin){
        ID = origin.ID;
        Label = origin.Label;
        Destination = origin.Destination;
        MapToGo = origin.MapToGo;
        State = origin.State;
    }

    public GateTemplate() {}

    public override void LoadFromFile(string path)
    {
        JsonUtility.FromJsonOverwrite(File.ReadAllText(path), this);
    }

    public override string ToString()
    {
        return("SG_"+ID);
    }

}
