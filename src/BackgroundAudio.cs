/*
 * Plays background music one snippet at a time and switches snippets only at breakpoints. Every
 * frame, Update compares the playback time with the current snippet's next breakpoint. Each
 * breakpoint crossed moves CurrentBreak forward. Once CurrentBreak passes PlannedBreak, playback
 * switches to a queued snippet, or else to the next one from CurrentSet.
 */
using UnityEngine;
using UnityEngine.Networking;

public class BackgroundAudio : MonoBehaviour
{
    private static BackgroundAudio instance;
    public static BackgroundAudio Main { get {
            if (instance == null)
            {
                instance = GameObject.FindAnyObjectByType<BackgroundAudio>();
            }
            return instance; } }
    public AudioSource mainSource;
    public AudioSnippet currentSnippet;
    public AudioSnippet nextSnippet;
    public SnippetSet CurrentSet;
   

   

    public int PlannedBreak;
    public int CurrentBreak;

    public void SwitchToNext()
    {

    }
    public void SwitchToSnippet(AudioSnippet snippet)
    {
        mainSource.time = 0;
        // The clip may be null if AudioDatabase has not finished loading that path.
        mainSource.clip = AudioDatabase.Main.GetClip(snippet.AudioClip);
        mainSource.Play();
        currentSnippet = snippet;
        CurrentBreak = 0;
        // By default, the switch is planned for the last breakpoint, so the whole snippet plays
        // before moving on.
        PlannedBreak = snippet.BreakPoints.Count - 1;
        
    }
    public void PlanSwitch(AudioSnippet snippet)
    {
        nextSnippet = snippet;
        // Makes the switch happen at the next breakpoint crossed. With breakpoints at 4, 8 and 12
        // seconds and CurrentBreak at 1, PlannedBreak becomes 1. Passing 8 seconds raises
        // CurrentBreak to 2, and playback switches there instead of at 12 seconds.
        PlannedBreak = CurrentBreak; 

    }
    public void SwitchSet()
    {
       
    }


    // Update is called once per frame
    void Update()
    {
        // Requires currentSnippet to be set and to have a breakpoint at index CurrentBreak.
        if (mainSource.time > currentSnippet.BreakPoints[CurrentBreak])
        {
            
            CurrentBreak++;
            if (CurrentBreak > PlannedBreak)
            {
                if (nextSnippet == null)
                {
                nextSnippet = CurrentSet.GetNext();
                }
                SwitchToSnippet(nextSnippet);
                nextSnippet = null;
            }
            
        }

    }
}
