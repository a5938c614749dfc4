/*
 * Serializable record of a map's name, description, background music and background, each
 * defaulting to an empty string.
 */
using UnityEngine;

[System.Serializable]
class MapData
{
    public string Name = "";
    public string Description = "";
    public string BackgroundMusic = "";
    public string Background = "";
}
