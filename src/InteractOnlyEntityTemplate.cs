/*
 * Template for an entity that is only interacted with: graphics, name, people, sequences to run on
 * interaction and on death, reach and health. It loads by overwriting its fields from a JSON file
 * and links as IOE_ plus ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

[Serializable]
public class InteractOnlyEntityTemplate : EntityTemplate
{
    public string Graphics;
    public string Name;
    public List<string> People = new List<string>();
    public string SequenceToLaunch;
    public string SequenceOnDeath;
    public bool CanInteract;
    public float Distance;
    public float Health;


    public InteractOnlyEntityTemplate(InteractOnlyEntityTemplate origin){
        ID = origin.ID;
        Graphics = origin.Graphics;
        Name = origin.Name;
        SequenceToLaunch = origin.SequenceToLaunch;
        // The People list is shared rather than copied, so editing it on the copy also changes the
        // origin; Tags and Scale are not copied.
        People = origin.People;
        SequenceOnDeath = origin.SequenceOnDeath;
        CanInteract = origin.CanInteract;
        Distance = origin.Distance;
        Health = origin.Health;
    }

    public InteractOnlyEntityTemplate() {}

    public override void LoadFromFile(string path)
    {
        JsonUtility.FromJsonOverwrite(File.ReadAllText(path), this);
    }

    public override string ToString()
    {
        return("IOE_"+ID);
    }

}
