using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions, as its input actions asset holds them (one map "Player"), and the
/// PlayerInput that invokes the game's handlers for them.
/// Read by PlayerController (Move, Look, Fire, Fire2, Repair, NavigateMenu, TabMenuScale every
/// frame); events: Interact and Roll (PlayerController.Interact/TryRoll), ButtonSouth/North/
/// East/West/L/R and Escape (InterfaceCore.SendButton*), TabMenu (InterfaceCore.SwitchTabMenu).
/// Keyboard: WASD/arrows move, mouse turns, left mouse/space fire, right mouse fire 2, R repair,
/// E interact, left shift roll, Esc escape, Tab tab menu, Q/E tabs left/right, Enter south,
/// C west (communicate), F east, V north; in a dialog 1-4 pick options 0-3 (east, south, west,
/// north); minus/equals zoom the map.
/// </summary>
public static class InputAsset
{
    public const string MapName = "Player";

    /// <summary>Every action of the asset, in its order.</summary>
    public static readonly string[] Actions =
    {
        "Move", "Look", "Fire", "Fire2", "Repair", "NavigateMenu", "TabMenuScale",
        "ButtonSouth", "ButtonNorth", "ButtonEast", "ButtonWest", "ButtonL", "ButtonR",
        "Interact", "Roll", "Escape", "TabMenu",
    };

    /// <summary>A new asset holding the game's actions and bindings.</summary>
    public static InputActionAsset Create()
    {
        InputActionAsset asset = ScriptableObject.CreateInstance<InputActionAsset>();
        asset.name = "Controls";
        InputActionMap map = asset.AddActionMap(MapName);

        InputAction move = map.AddAction("Move", InputActionType.Value, expectedControlType: "Vector2");
        Wasd(move);
        Arrows(move);

        map.AddAction("Look", InputActionType.Value, "<Mouse>/delta", expectedControlType: "Vector2");

        InputAction fire = map.AddAction("Fire", InputActionType.Button, "<Mouse>/leftButton");
        fire.AddBinding("<Keyboard>/space");
        map.AddAction("Fire2", InputActionType.Button, "<Mouse>/rightButton");
        map.AddAction("Repair", InputActionType.Button, "<Keyboard>/r");

        InputAction nav = map.AddAction("NavigateMenu", InputActionType.Value, expectedControlType: "Vector2");
        Arrows(nav);
        Wasd(nav);

        InputAction scale = map.AddAction("TabMenuScale", InputActionType.Value, expectedControlType: "Vector2");
        scale.AddCompositeBinding("2DVector")
            .With("Up", "<Keyboard>/minus")
            .With("Down", "<Keyboard>/equals");

        // Dialog options 0-3 are east, south, west, north (NodeView): keys 1-4 as well.
        InputAction south = map.AddAction("ButtonSouth", InputActionType.Button, "<Keyboard>/enter");
        south.AddBinding("<Keyboard>/2");
        InputAction north = map.AddAction("ButtonNorth", InputActionType.Button, "<Keyboard>/v");
        north.AddBinding("<Keyboard>/4");
        InputAction east = map.AddAction("ButtonEast", InputActionType.Button, "<Keyboard>/f");
        east.AddBinding("<Keyboard>/1");
        InputAction west = map.AddAction("ButtonWest", InputActionType.Button, "<Keyboard>/c");
        west.AddBinding("<Keyboard>/3");
        map.AddAction("ButtonL", InputActionType.Button, "<Keyboard>/q");
        // Before Interact: E pressed with no menu open does nothing as R, then interacts (which
        // may open a menu) - not the other way round in the same frame.
        map.AddAction("ButtonR", InputActionType.Button, "<Keyboard>/e");
        map.AddAction("Interact", InputActionType.Button, "<Keyboard>/e");
        map.AddAction("Roll", InputActionType.Button, "<Keyboard>/leftShift");
        map.AddAction("Escape", InputActionType.Button, "<Keyboard>/escape");
        map.AddAction("TabMenu", InputActionType.Button, "<Keyboard>/tab");
        return asset;
    }

    static void Wasd(InputAction a)
    {
        a.AddCompositeBinding("2DVector")
            .With("Up", "<Keyboard>/w")
            .With("Down", "<Keyboard>/s")
            .With("Left", "<Keyboard>/a")
            .With("Right", "<Keyboard>/d");
    }

    static void Arrows(InputAction a)
    {
        a.AddCompositeBinding("2DVector")
            .With("Up", "<Keyboard>/upArrow")
            .With("Down", "<Keyboard>/downArrow")
            .With("Left", "<Keyboard>/leftArrow")
            .With("Right", "<Keyboard>/rightArrow");
    }

    static InputActionAsset s_Shared;

    /// <summary>
    /// The project's one asset, shared by every scene as a Unity asset is (a binding override made
    /// in the settings holds in play); made anew for each fresh player (frame 0).
    /// </summary>
    public static InputActionAsset Shared
    {
        get
        {
            if (s_Shared == null || Runtime.FrameCount == 0) s_Shared = Create();
            return s_Shared;
        }
    }

    /// <summary>
    /// Adds a PlayerInput (Invoke Unity Events) with the shared asset and one action event per
    /// action, the given ones wired as persistent calls to target.method, as in the inspector.
    /// Example: AddPlayerInput(go, ("Interact", controller, "Interact"), ("TabMenu", ui, "SwitchTabMenu")).
    /// </summary>
    public static PlayerInput AddPlayerInput(GameObject go, params (string action, UnityEngine.Object target, string method)[] events)
    {
        InputActionAsset asset = Shared;
        var list = new List<PlayerInput.ActionEvent>();
        var byName = new Dictionary<string, PlayerInput.ActionEvent>(StringComparer.OrdinalIgnoreCase);
        foreach (InputAction a in asset)
        {
            var ev = new PlayerInput.ActionEvent(a);
            list.Add(ev);
            byName[a.name] = ev;
        }
        foreach (var e in events)
        {
            if (!byName.TryGetValue(e.action, out PlayerInput.ActionEvent ev))
                throw new ArgumentException("no input action named '" + e.action + "'");
            ev.AddPersistentListener(e.target, e.method);
        }
        PlayerInput pi = go.AddComponent<PlayerInput>();
        pi.notificationBehavior = PlayerNotifications.InvokeUnityEvents;
        pi.defaultActionMap = MapName;
        pi.actionEvents = list;
        pi.actions = asset;
        return pi;
    }
}
