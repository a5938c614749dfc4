/*
 * Base timed modifier built from a setup string of the form "setup_time". Update counts the time
 * down, and GetFileContent writes the same form back out. The request and description methods
 * return empty results here; subclasses override them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Modifier : Updateable, Requestable, Saveable
{
    public float TimeUntilExpires;
    public string Setup;

    /// <summary>
    /// "abc_30" gives Setup "abc" and 30 time units. A string with no underscore throws, and any
    /// text after a second underscore is dropped.
    /// </summary>
    public Modifier(string setup)
    {
        TimeUntilExpires = float.Parse(setup.Split('_')[1]);
        Setup = setup.Split('_')[0];
    }


    //interface
    public virtual void RequestAttention(UpdateReason reason)
    {
    }

    public virtual List<DataReturn> Request(DataRequest dataRequest)
    {
        return new List<DataReturn>();
    }

    public void Update(float time)
    {
        // Can go below zero; nothing here checks for expiry.
        TimeUntilExpires -= time;
    }

    public string SaveToFile()
    {
        return "";
    }

    public virtual string GetDescription()
    {
        return "";
    }

    public void LoadFromFile(string path)
    {
    }

    public string GetFileContent()
    {
        return Setup + "_" + TimeUntilExpires.ToString();
    }
}
