using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.LowLevel;

/// <summary>The user's keys, mouse and input actions, handed to the Input System stand-in's devices.</summary>
public static class HostInput
{
    /// <summary>Presses or releases a key by its control name ("w", "escape", "leftShift", "upArrow"...).</summary>
    public static void SetKey(string key, bool down)
    {
        InputSystem.SetControl(key.StartsWith("<") ? key : "<Keyboard>/" + key, down ? 1f : 0f);
    }

    /// <summary>Holds an action of the active PlayerInput at a value, or lets its bindings drive it again ("clear").</summary>
    public static void SetAction(string name, string[] values)
    {
        PlayerInput input = PlayerInput.all.Count > 0 ? PlayerInput.all[0] : throw new ArgumentException("no active PlayerInput");
        InputAction action = input.actions[name];
        if (values.Length == 0 || values[0] == "clear") action.ClearHostValue();
        else if (values.Length == 1) action.SetHostValue(Parse(values[0]));
        else action.SetHostValue(new Vector2(Parse(values[0]), Parse(values[1])));
    }

    static float Parse(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

    public static void MoveMouse(Vector2 screen)
    {
        Vector2 before = Mouse.current.position.ReadValue();
        Mouse.current.SetPosition(screen);
        Mouse.current.SetDelta(screen - before);
    }

    /// <summary>A mouse click: the button is down for one frame, then up.</summary>
    public static void Click(string button)
    {
        MouseButton b = button == "right" ? MouseButton.Right : button == "middle" ? MouseButton.Middle : MouseButton.Left;
        Mouse.current.SetButton(b, true);
        Game.Frames(1);
        Mouse.current.SetButton(b, false);
        Mouse.current.SetDelta(Vector2.zero);
    }
}
