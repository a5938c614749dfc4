using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// The Settings canvas as the scenes hold it: SettingsMenu with its panel and the settings widgets
/// (volumes, resolution/fullscreen, key rebinding, fog of war, mouse sensitivity, custom data folder,
/// reset of the preferences), each widget's UI event wired to its component's handler.
/// The main menu builds it inactive with SettingsMenu.MainMenu set (Back re-activates the main menu);
/// the play scene builds it active with SettingsMenu.pause set and the panel parked 4000 units up
/// (PauseMenu.OpenSettings / SettingsMenu.Back move it in and out).
/// </summary>
public static class SettingsCanvas
{
    /// <summary>The window sizes the resolution list offers when not in exclusive fullscreen.</summary>
    public static readonly List<Vector2Int> WindowResolutions = new List<Vector2Int>
    {
        new Vector2Int(1280, 720), new Vector2Int(1366, 768), new Vector2Int(1600, 900), new Vector2Int(1920, 1080)
    };

    /// <summary>
    /// Builds the canvas "Settings" under parent (null: a scene root).
    /// mainMenu: the main menu canvas Back returns to (main menu scene), or null.
    /// pause: the PauseMenu Back returns to (play scene); may be set later through GetComponent&lt;SettingsMenu&gt;().pause.
    /// actions: the InputActionAsset whose bindings the rebinding rows change - pass the same asset the
    /// scene's PlayerInput uses; null: InputAsset.Shared (the one asset every scene's PlayerInput uses).
    /// active: whether the canvas starts active (main menu: false; play scene: true, panel parked off screen).
    /// </summary>
    public static Canvas Build(Transform parent, Canvas mainMenu, PauseMenu pause = null, InputActionAsset actions = null, bool active = false)
    {
        Canvas canvas = Ui.Canvas("Settings", parent, active);
        Transform c = canvas.transform;
        SettingsMenu menu = canvas.gameObject.AddComponent<SettingsMenu>();
        menu.MainMenu = mainMenu;
        menu.pause = pause;

        GameObject panel = Ui.UiObj("SettingsPanel", c);
        menu.panel = panel;
        // From the pause menu the panel is shown by moving it to the centre (SettingsMenu.OnOpen).
        if (mainMenu == null) panel.transform.localPosition = Vector3.up * 4000;
        Transform p = panel.transform;
        Ui.Text("SettingsTitle", p, "Settings");

        // Volumes: the changers' Start read PlayerPrefs into the slider, its onValueChanged stores it back.
        Ui.Text("MusicVolumeCaption", p, "Music volume");
        Slider music = Ui.Slider("MusicVolume", p, 0, 1, 0);
        MusicVolumeChanger mvc = music.gameObject.AddComponent<MusicVolumeChanger>();
        mvc.slider = music;
        music.onValueChanged.AddPersistentListener(mvc, "OnChanged");

        Ui.Text("SoundVolumeCaption", p, "Sound volume");
        Slider sound = Ui.Slider("SoundVolume", p, 0, 1, 0);
        SoundVolumeChanger svc = sound.gameObject.AddComponent<SoundVolumeChanger>();
        svc.slider = sound;
        sound.onValueChanged.AddPersistentListener(svc, "OnChanged");

        // Resolution and fullscreen.
        Ui.Text("ResolutionCaption", p, "Resolution");
        Dropdown drop = Ui.Dropdown("Resolution", p);
        Toggle full = Ui.Toggle("Fullscreen", p, false);
        Ui.Text("FullscreenCaption", p, "Fullscreen");
        ResolutionChanger res = drop.gameObject.AddComponent<ResolutionChanger>();
        res.windowResolutions = new List<Vector2Int>(WindowResolutions);
        res.drop = drop;
        res.Fullscreen = full;
        drop.onValueChanged.AddPersistentListener(res, "ChangeResolution");
        full.onValueChanged.AddPersistentListener(res, "SwitchFullscreen");

        // Fog of war and mouse sensitivity (sliders left at their minimum, as an untouched Unity slider).
        Ui.Text("FOWCaption", p, "Fog of war");
        Slider fow = Ui.Slider("FOW", p, 0, 1, 0);
        FOWChanger fc = fow.gameObject.AddComponent<FOWChanger>();
        fc.slider = fow;
        fow.onValueChanged.AddPersistentListener(fc, "OnChange");

        Ui.Text("MouseSensitivityCaption", p, "Mouse sensitivity");
        Slider ms = Ui.Slider("MouseSensitivity", p, 0.1f, 5, 0.1f);
        MSChanger msc = ms.gameObject.AddComponent<MSChanger>();
        msc.slider = ms;
        ms.onValueChanged.AddPersistentListener(msc, "OnChange");

        // Custom data folder: the toggle switches between the shipped data and the chosen folder,
        // the browse button opens the (stand-in) folder dialog. The selector sits on an active scene
        // root, so its Start restores the chosen folder (Core.CustomDataFiles/CustomDataPath) when the
        // scene loads, before a new game reads the data, not only once the settings are opened.
        GameObject custom = Ui.UiObj("CustomData", p);
        CustomPathSelector cps = Ui.Obj("CustomPathSelector").AddComponent<CustomPathSelector>();
        Ui.Text("CustomDataCaption", custom.transform, "Custom data folder");
        Toggle customToggle = Ui.Toggle("CustomDataToggle", custom.transform, false);
        cps.Toggler = customToggle;
        cps.pathLabel = Ui.Text("CustomDataPath", custom.transform);
        customToggle.onValueChanged.AddPersistentListener(cps, "OnToggleChanged");
        Ui.Button("CustomDataBrowse", custom.transform, cps, "OnClick", null, "Browse...");

        // Key rebinding: one button per keyboard binding of the game's actions.
        GameObject keys = Ui.UiObj("KeyBindings", p);
        if (actions == null) actions = InputAsset.Shared;
        AddRebindRows(keys.transform, actions);

        // Reset of every preference.
        ClearPlayerPrefs clear = Ui.UiObj("ClearPlayerPrefs", p).AddComponent<ClearPlayerPrefs>();
        Ui.Button("ResetPreferences", p, clear, "ClearP", null, "Reset preferences");

        Ui.Button("SettingsBack", p, menu, "Back", null, "Back");
        return canvas;
    }

    static readonly FieldInfo s_Ass = typeof(KeyRebinding).GetField("ass", BindingFlags.Instance | BindingFlags.NonPublic);
    static readonly FieldInfo s_Action = typeof(KeyRebinding).GetField("action", BindingFlags.Instance | BindingFlags.NonPublic);
    static readonly FieldInfo s_BindingIndex = typeof(KeyRebinding).GetField("bindingIndex", BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>The actions the settings let the player rebind (their keyboard/mouse bindings).</summary>
    public static readonly string[] RebindActions = { "Move", "Fire", "Fire2", "Repair", "Interact", "Roll", "TabMenu", "Escape" };

    /// <summary>
    /// A row per rebindable binding: each part of the action's first composite (Move: up, down, left,
    /// right), else the action's first binding. The row is a button "Rebind&lt;Action&gt;[&lt;Part&gt;]"
    /// (RebindMoveUp, RebindFire...) with KeyRebinding, its [SerializeField] reference to the action
    /// and binding index set as in the inspector; its label "Rebind...Label" shows the binding.
    /// Clicking it listens for the next key or mouse button (key/mouseclick commands).
    /// </summary>
    static void AddRebindRows(Transform parent, InputActionAsset actions)
    {
        foreach (string actionName in RebindActions)
        {
            InputAction action = actions.FindAction(actionName);
            if (action == null) continue;
            var indices = new List<int>();
            int composite = -1;
            for (int i = 0; i < action.bindings.Count && composite < 0; i++) if (action.bindings[i].isComposite) composite = i;
            if (composite >= 0)
                for (int i = composite + 1; i < action.bindings.Count && action.bindings[i].isPartOfComposite; i++) indices.Add(i);
            else if (action.bindings.Count > 0)
                indices.Add(0);
            foreach (int i in indices)
            {
                InputBinding b = action.bindings[i];
                string part = b.isPartOfComposite && !string.IsNullOrEmpty(b.name) ? char.ToUpperInvariant(b.name[0]) + b.name.Substring(1) : "";
                string name = "Rebind" + action.name + part;
                Ui.Text(name + "Caption", parent, action.name + (part != "" ? " " + part : ""));
                Button button = Ui.Button(name, parent, null, null, null, b.ToDisplayString());
                KeyRebinding kr = button.gameObject.AddComponent<KeyRebinding>();
                kr.rebindButton = button;
                kr.Label = button.transform.Find(name + "Label").GetComponent<Text>();
                s_Ass.SetValue(kr, InputActionReference.Create(action));
                s_Action.SetValue(kr, action);
                s_BindingIndex.SetValue(kr, i);
                button.onClick.AddPersistentListener(kr, "Listen");
            }
        }
    }
}
