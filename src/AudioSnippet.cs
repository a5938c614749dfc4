/*
 * One playable piece of background music: the clip key for AudioDatabase, and the breakpoint times
 * in seconds that BackgroundAudio compares against the playback time.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class AudioSnippet
{
    public string ID;
    public List<float> BreakPoints = new List<float>();
    public bool Loopable = true;
    public float Start;
    public float End;
    public string AudioClip;
}
