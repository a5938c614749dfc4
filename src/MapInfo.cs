/*
 * Serializable map settings: an initialized flag, a name and description, and three strings for
 * load, unload and initialize, which start empty.
 */
using System;
using UnityEngine;

[Serializable]
public class MapInfo
{
    public bool Initialized = false;
    public string Name = "default";
    public string Description = "default";
    public string OnLoad = "";
    public string OnUnload = "";
    public string OnInitialize = "";
}
