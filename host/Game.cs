/*
 * Drives the game without a window: Start points the data paths, registers the three scene
 * builders and loads the main menu, and Frames, Seconds and Until then advance the runtime one
 * step at a time. Run parses one typed command and acts either on a named object, which Find looks
 * up and OnScreen limits to what a player could see, or on the host's input state. It then steps
 * one more frame so the effect lands before the next command. Show reports the scene, the visible
 * widgets and the map's entities, and s_Hovered carries the hovered object from one hover command
 * to the next.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: sets the data paths, registers the scenes the game loads, steps frames and
/// runs the user's typed commands between them.
/// </summary>
public static class Game
{
    /// <summary>
    /// Every frame loop below checks this before each step, so after a quit request no further
    /// frames run.
    /// </summary>
    public static bool Quit { get { return UnityEngine.Runtime.QuitRequested; } }

    public static void Start(string persistentFolder)
    {
        UnityEngine.Runtime.Reset();
        // CreateDirectory does nothing when the folder already exists.
        Directory.CreateDirectory(persistentFolder);
        // Streaming assets are read from a folder beside the host's own executable, wherever the
        // process was started from.
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        Application.persistentDataPath = persistentFolder;
        SceneManager.RegisterScene("MainMenu", MainMenuScene.Build);
        SceneManager.RegisterScene("PlayMode", PlayModeScene.Build);
        SceneManager.RegisterScene("Editor", EditorScene.Build);
        // The two frames give the menu's components a frame after the load to run their Start
        // before the first command.
        SceneManager.LoadNow("MainMenu");
        Frames(2);
    }

    public static void Frames(int n)
    {
        // Zero or a negative n runs no frame.
        for (int i = 0; i < n && !Quit; i++) UnityEngine.Runtime.Step();
    }

    /// <summary>
    /// Rounds up, so no fewer seconds pass than asked: with a step of 0.02, Seconds(0.05) gives
    /// CeilToInt(2.5) = 3 frames.
    /// </summary>
    public static void Seconds(float s) { Frames(Mathf.CeilToInt(s / UnityEngine.Time.Step)); }

    /// <summary>Runs frames until the condition holds (at most the given number); true when it held.</summary>
    public static bool Until(Func<bool> condition, int maxFrames = 3000)
    {
        // The condition is checked before each step, so one that already holds costs no frame. The
        // check after the loop still catches a condition that became true on the last step.
        for (int i = 0; i < maxFrames && !Quit; i++)
        {
            if (condition()) return true;
            UnityEngine.Runtime.Step();
        }
        return condition();
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Finds an active object by name, or by path "Parent/Child"; the last one created wins ties, "name#n" picks the n-th (from 0) in creation order, e.g. a list row. With onScreen, only objects a player can see (OnScreen) count.</summary>
    public static GameObject Find(string name, bool onScreen = false)
    {
        Func<Transform, bool> seen = t => !onScreen || OnScreen(t);
        // The suffix counts only when '#' is not the first character and a number follows it.
        // Otherwise the whole string, '#' included, is looked up as a plain name.
        int hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int nth))
        {
            string row = name.Substring(0, hash);
            // "SaveButton#1" takes the second match, in the order FindObjectsOfType returns them.
            // Copies made by Instantiate match too, through their "(Clone)" suffix.
            Transform[] rows = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => (t.name == row || t.name == row + "(Clone)") && seen(t)).ToArray();
            // An index that is negative or past the last match throws instead of returning null.
            if (nth >= 0 && nth < rows.Length) return rows[nth].gameObject;
            throw new ArgumentException("no active object '" + row + "' number " + nth);
        }
        // GameObject.Find also takes "Parent/Child" paths. If its hit is off screen, the scan
        // below may still find a visible object of the same name.
        GameObject go = GameObject.Find(name);
        if (go != null && seen(go.transform)) return go;
        // The list is reversed, so the match that comes last in FindObjectsOfType's order wins.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Reverse())
            if ((t.name == name || t.name == name + "(Clone)") && seen(t)) return t.gameObject;
        throw new ArgumentException("no active object named '" + name + "'");
    }

    /// <summary>What a command presses or fills: an object of that name on screen (Find with onScreen).</summary>
    static GameObject Seen(string name) { return Find(name, true); }

    /// <summary>Runs one typed command, then one frame; returns what it shows.</summary>
    public static string Run(string line)
    {
        // Runs of spaces are dropped, so in "click  Map  Button" rest(1) is "Map Button". Names
        // that contain spaces are always read through rest.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest(int from) { return string.Join(" ", w.Skip(from)); }
        string result = "";
        switch (w[0].ToLowerInvariant())
        {
            case "click":
                Button b = Seen(rest(1)).GetComponent<Button>() ?? throw new ArgumentException(rest(1) + " is not a button");
                // Click reports false when the button cannot be pressed, and the command then
                // fails instead of passing silently.
                if (!b.Click()) throw new ArgumentException(rest(1) + " is not interactable");
                break;
            case "type":
                GameObject f = Seen(w[1]);
                // The legacy InputField is tried first, then the TextMesh Pro field.
                InputField input = f.GetComponent<InputField>();
                if (input != null) input.TypeText(rest(2));
                else f.GetComponent<TMPro.TMP_InputField>().TypeText(rest(2));
                break;
            case "slider": Seen(w[1]).GetComponent<Slider>().value = F(w[2]); break;
            case "toggle": Seen(w[1]).GetComponent<Toggle>().isOn = w[2] == "on" || w[2] == "true"; break;
            case "dropdown":
                Dropdown d = Seen(w[1]).GetComponent<Dropdown>();
                // An option whose text matches wins over an index, so an option labelled "2" is
                // chosen before option number 2.
                if (d.options.Exists(o => o.text == rest(2))) d.Choose(rest(2)); else d.Choose(int.Parse(w[2]));
                break;
            case "key":
                // The key is held for the given number of frames inside the command. Run's closing
                // frame then runs with the key already released.
                HostInput.SetKey(w[1], true);
                Frames(w.Length > 2 ? int.Parse(w[2]) : 1);
                HostInput.SetKey(w[1], false);
                break;
            // Press and release leave the key state across commands, for holds that span several
            // steps, such as the right button while the mouse moves.
            case "press": HostInput.SetKey(w[1], true); break;
            case "release": HostInput.SetKey(w[1], false); break;
            case "action":
                HostInput.SetAction(w[1], w.Skip(2).ToArray());
                break;
            case "mouse":
                // The move is felt as the mouse's delta for one frame, as in Unity; then the mouse rests there.
                HostInput.MoveMouse(new Vector2(F(w[1]), F(w[2])));
                Frames(1);
                HostInput.MoveMouse(new Vector2(F(w[1]), F(w[2])));
                break;
            case "mouseclick":
                // The pointer moves only when both coordinates are given; the button defaults to
                // "left".
                if (w.Length > 3) HostInput.MoveMouse(new Vector2(F(w[2]), F(w[3])));
                HostInput.Click(w.Length > 1 ? w[1] : "left");
                break;
            case "uiclick":
                GameObject target = Seen(w[1]);
                // Without coordinates, the target's own position serves as the pointer position.
                Vector2 at = w.Length > 3 ? new Vector2(F(w[2]), F(w[3])) : (Vector2)target.transform.position;
                UnityEngine.EventSystems.ExecuteEvents.Execute(target, new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current) { position = at }, UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
                break;
            case "drag":
                // One drag of that screen delta, as the EventSystem sends it: begin, drag, end.
                GameObject dragged = Seen(w[1]);
                // All three events share one event data with the whole delta, so the drag happens
                // within a single command.
                var drag = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current) { position = dragged.transform.position, delta = new Vector2(F(w[2]), F(w[3])) };
                UnityEngine.EventSystems.ExecuteEvents.Execute(dragged, drag, UnityEngine.EventSystems.ExecuteEvents.beginDragHandler);
                UnityEngine.EventSystems.ExecuteEvents.Execute(dragged, drag, UnityEngine.EventSystems.ExecuteEvents.dragHandler);
                UnityEngine.EventSystems.ExecuteEvents.Execute(dragged, drag, UnityEngine.EventSystems.ExecuteEvents.endDragHandler);
                break;
            // A hover with no name moves the pointer off every object.
            case "hover": Hover(w.Length > 1 ? Seen(rest(1)) : null); break;
            case "browse":
                if (w.Length < 2 || w[1] == "cancel") SimpleFileBrowser.FileBrowser.Cancel(); else SimpleFileBrowser.FileBrowser.Answer(rest(1));
                break;
            case "wait": Frames(w.Length > 1 ? int.Parse(w[1]) : 1); break;
            case "waits": Seconds(F(w[1])); break;
            case "show": result = Show(); break;
            case "quit": Application.Quit(); break;
            default: throw new ArgumentException("unknown command '" + w[0] + "'");
        }
        // Because of this closing frame, "wait 3" advances four frames in all.
        Frames(1);
        return result;
    }

    static GameObject s_Hovered;

    /// <summary>Puts the pointer over a UI object (over none when null), sending pointer exit, enter and move as the EventSystem does.</summary>
    static void Hover(GameObject go)
    {
        var data = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        // The old object gets its exit before the list is cleared, as the EventSystem would send
        // it.
        if (s_Hovered != null) UnityEngine.EventSystems.ExecuteEvents.ExecuteHierarchy(s_Hovered, data, UnityEngine.EventSystems.ExecuteEvents.pointerExitHandler);
        UnityEngine.EventSystems.EventSystem.PointerOverObjects.Clear();
        s_Hovered = go;
        if (go == null) return;
        // Code that asks the EventSystem whether the pointer is over UI now sees this object.
        UnityEngine.EventSystems.EventSystem.PointerOverObjects.Add(go);
        data.position = go.transform.position;
        UnityEngine.EventSystems.ExecuteEvents.ExecuteHierarchy(go, data, UnityEngine.EventSystems.ExecuteEvents.pointerEnterHandler);
        UnityEngine.EventSystems.ExecuteEvents.ExecuteHierarchy(go, data, UnityEngine.EventSystems.ExecuteEvents.pointerMoveHandler);
    }

    /// <summary>Whether a UI element can be seen: its canvases are enabled and it is not parked off screen, as the game hides menus.</summary>
    public static bool OnScreen(Component c)
    {
        if (c is Behaviour b && !b.enabled) return false;
        // Any disabled Canvas on the object or one of its parents hides it.
        for (Transform t = c.transform; t != null; t = t.parent)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled) return false;
        }
        Vector3 p = c.transform.position;
        // Panels parked at y 10000, as the scenes park their hidden menus, fail the y < 4000 test
        // and count as unseen.
        return p.x > -3000 && p.x < 5000 && p.y > -3000 && p.y < 4000;
    }

    /// <summary>What is on screen: the visible texts and widgets, and the entities on the map.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        sb.AppendLine("scene: " + SceneManager.GetActiveScene().name + "  time: " + UnityEngine.Time.time.ToString("F2", CultureInfo.InvariantCulture)
            + (Core.Main != null && SceneManager.GetActiveScene().name == "PlayMode" ? (Core.Main.Paused ? "  paused" : "  running") : "")
            + "  screen: " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " fullscreen " : " windowed ") + Screen.fullScreenMode);
        void List<T>(string kind, Func<T, string> value) where T : Component
        {
            foreach (T c in UnityEngine.Object.FindObjectsOfType<T>())
                if (OnScreen(c) && (value == null || value(c) != "")) sb.AppendLine("  " + kind + " " + c.name + (value == null ? "" : ": " + value(c)));
        }
        List<Text>("text", t => t.text.Replace("\n", " | "));
        List<TMPro.TMP_Text>("text", t => t.text.Replace("\n", " | "));
        List<Button>("button", null);
        List<InputField>("field", i => i.text);
        List<Slider>("slider", s => s.value.ToString(CultureInfo.InvariantCulture));
        List<Toggle>("toggle", t => t.isOn ? "on" : "off");
        // A dropdown whose value is outside its options shows "" and is skipped.
        List<Dropdown>("dropdown", d => d.options.Count > d.value && d.value >= 0 ? d.options[d.value].text : "");
        // The player's entity is found through its pilot's container. Any missing link leaves it
        // null, so no entity is marked.
        Entity player = PlayerController.Main != null && PlayerController.Main.person != null ? PlayerController.Main.person.Container?.HostEntity : null;
        // Entities are listed whether or not they are on screen.
        foreach (Entity e in UnityEngine.Object.FindObjectsOfType<Entity>())
            sb.AppendLine("  entity " + e.UniqueName + " (" + e.GetType().Name + ") at " + e.transform.position + " heading " + e.transform.eulerAngles.z.ToString("F0", CultureInfo.InvariantCulture) + (e == player ? " (player)" : ""));
        return sb.ToString();
    }
}
