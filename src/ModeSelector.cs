/*
 * Switches the scene between editing and play. UpdateObjs turns on one list of objects and turns
 * off the other. For play it gives the player controller the chosen pilot, starts the game and
 * unpauses; for editing it clears the pilot, stops the game and pauses. Start applies the initial
 * IsPlayMode, and SwitchMode flips it only while Enabled is set.
 */
using MoonSharp.Interpreter.Interop.Converters;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ModeSelector: MonoBehaviour
{
    public bool IsPlayMode = false;

    public bool Enabled = false;

    public List<GameObject> EditorObjects;
    public List<GameObject> PlayModeObjects;

    void Start()
    {
        UpdateObjs();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void UpdateObjs()
    {
        foreach (var obj in EditorObjects)
        {
            // Null entries in either list are skipped rather than throwing.
            if (obj != null)
            {
                obj.SetActive(!IsPlayMode);
            }
        }
        foreach (var obj in PlayModeObjects)
        {
            if (obj != null)
            {
                obj.SetActive(IsPlayMode);
            }
        }
        if (IsPlayMode)
        {
            // FindObjectOfType is used here, so a PlayerController must exist in the scene when
            // the mode is applied.
            FindObjectOfType<PlayerController>().person = PersonToPlayChooser.Main.PlayerPilot;
            PersonToPlayChooser.Main.StartGame();
            Core.Main.Paused = false;
            Core.Main.IsInEditMode = false;
        }
        else
        {
            FindObjectOfType<PlayerController>().person = null;
            PersonToPlayChooser.Main.StopGame();
            Core.Main.Paused = true;
            Core.Main.IsInEditMode = true;
        }
    }

    public void SwitchMode()
    {
        if (Enabled)
        {
            IsPlayMode = !IsPlayMode;
            UpdateObjs();
        }
    }
}
