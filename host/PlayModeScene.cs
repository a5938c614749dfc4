using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.UI;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The "PlayMode" scene as the Unity scene holds it: every object the new-game and play code looks
/// up (FindObjectOfType / .Main / .instance), with the inspector fields, prefabs and UI events they
/// need. World and managers are built here; the canvases, panels and list prefabs in PlayModeUi.cs.
/// Names to click or type into:
/// PauseButton (HUD); PauseSave, PauseSettings, PauseMainMenu, PauseResume, ConsoleField (type), ConsoleRun;
/// DeathMainMenu, DeathReload; TabInventory, TabMap, TabQuests, TabEvents, TabClose;
/// EquipButton, ConfirmEquip, UnequipButton, DropButton, InventoryCancel; QuestTrack; EventTrack (EventWindow.Tracking: the code wires no handler);
/// ShopBuy, ShopSell, ShopBuy10, ShopRepair, ShopClose (equipment shop); ResourceBuy, ResourceSell,
/// ResourceBuy10, ResourceClose; RepairButton, RepairToShop, RepairClose; HullBuy, HullRepair,
/// HullClose; QuantitySlider (slider), QuantityOk, QuantityCancel; Option0..Option3 (dialogue);
/// TalkChoose, TalkClose; AdventureOption0..AdventureOption3; list rows (clones): InventoryItem,
/// EquipmentSlot, QuestItem, EventItem, EquipBuyItem, EquipSellItem, ResourceBuyItem,
/// ResourceSellItem, RepairItem, HullItem, TalkPerson. Other named objects: InterfaceCore,
/// PlayerController (with the PlayerInput), GameCamera, MapCamera, MinimapCamera, Gate, FogOfWar,
/// MapView (map window, Macromap), Minimap, InteractableLabel/InteractableText, LoadingScreen,
/// LoadingBar, BlackScreen, TestVersionLimiter, Settings (see SettingsCanvas).
/// </summary>
public static partial class PlayModeScene
{
    /// <summary>Fixed number of pooled sound players in SFXPool.Collection.</summary>
    public const int SfxPoolSize = 8;

    // What the builders share while one scene is built.
    static InputActionAsset s_Actions;
    static EventSystem s_EventSystem;
    static InterfaceCore s_Interface;
    static Camera s_MainCamera;
    static Camera s_MinimapCamera;
    static Camera s_MapCamera;
    static AudioListener s_Listener;

    public static void Build()
    {
        // Prefabs are made anew for each build of the scene.
        s_Markers = null;
        s_DragIcon = null;
        Prefabs.Layers();

        // The PlayerInput's actions; the settings' key rebinding rows change the same asset.
        s_Actions = InputAsset.Shared;

        // UI events come through the EventSystem (the list drags raycast through it).
        GameObject es = Ui.Obj("EventSystem");
        s_EventSystem = es.AddComponent<EventSystem>();
        InputSystemUIInputModule module = es.AddComponent<InputSystemUIInputModule>();
        module.actionsAsset = s_Actions;

        BuildCameras();
        BuildManagers();
        BuildWorld();
        BuildPlayer();
        BuildUi();
    }

    static GameObject Prefab(GameObject go) { return Runtime.MakePrefab(go); }

    /// <summary>
    /// GameCamera: the orthographic camera tagged "MainCamera" that follows the player's ship, with
    /// the background camera, the fog camera and the minimap camera under it; the audio listener it
    /// moves onto the ship; the map window's own camera.
    /// </summary>
    static void BuildCameras()
    {
        GameObject camGo = Ui.Obj("GameCamera");
        camGo.tag = "MainCamera";
        camGo.transform.position = new Vector3(0, 0, -10);
        s_MainCamera = camGo.AddComponent<Camera>();
        s_MainCamera.orthographic = true;
        s_MainCamera.orthographicSize = 25 * Core.FOW;
        s_MainCamera.clearFlags = CameraClearFlags.SolidColor;
        s_MainCamera.backgroundColor = Color.black;

        GameObject bg = Ui.Obj("BGCamera", camGo.transform);
        Camera bgCamera = bg.AddComponent<Camera>();
        bgCamera.orthographic = false;
        bgCamera.fieldOfView = 60 * Core.FOW;
        bgCamera.depth = -1;
        bgCamera.cullingMask = 1 << Prefabs.Background; // background objects (BackgroundObject puts them on layer 12)

        GameObject fog = Ui.Obj("FogCamera", camGo.transform);
        Camera fogCamera = fog.AddComponent<Camera>();
        fogCamera.orthographic = true;
        fogCamera.orthographicSize = s_MainCamera.orthographicSize;
        fogCamera.depth = 1;
        fogCamera.clearFlags = CameraClearFlags.Depth;
        fog.AddComponent<FogOfWarCam>().followCamera = s_MainCamera;

        // The minimap follows the game camera; it renders into a texture shown by the HUD minimap.
        GameObject mini = Ui.Obj("MinimapCamera", camGo.transform);
        s_MinimapCamera = mini.AddComponent<Camera>();
        s_MinimapCamera.orthographic = true;
        s_MinimapCamera.orthographicSize = 100;
        s_MinimapCamera.targetTexture = new RenderTexture(256, 256, 16);

        GameObject listener = Ui.Obj("AudioListener");
        s_Listener = listener.AddComponent<AudioListener>();

        GameCamera gc = camGo.AddComponent<GameCamera>();
        gc.MainCamera = s_MainCamera;
        gc.BGCamera = bgCamera;
        gc.Listener = s_Listener;
        gc.RelOffset = new Vector3(0, 0, -10);
        // Smoothing time in seconds: the camera trails a flying ship a little and settles on it.
        gc.LerpPar = 0.1f;
        gc.RotLer = 0.99f;

        // The map window's camera, panned and zoomed by MapWindow.
        GameObject map = Ui.Obj("MapCamera");
        map.transform.position = new Vector3(0, 0, -10);
        s_MapCamera = map.AddComponent<Camera>();
        s_MapCamera.orthographic = true;
        s_MapCamera.orthographicSize = 300;
        s_MapCamera.targetTexture = new RenderTexture(1024, 1024, 16);
    }

    /// <summary>The scene's singletons that hold game state and services.</summary>
    static void BuildManagers()
    {
        // Core: registry of entities, map loading, explosions; AI evades what lies on the entity layers.
        Core core = Ui.Add<Core>("Core");
        core.ExplosionPrefab = Prefabs.Explosion();
        core.EvadeLayers = Prefabs.EvadeMask;

        // The 22 template databases (read from disk in Start) and the graphics.
        Common.Databases(true);

        Common.Managers(s_Listener, SfxPoolSize);
    }

    /// <summary>World objects that are not entities: the visual gate and the fog of war.</summary>
    static void BuildWorld()
    {
        GameObject gateGo = Ui.Obj("Gate");
        gateGo.transform.position = new Vector3(0, 0, 1);
        CircleCollider2D gateCollider = gateGo.AddComponent<CircleCollider2D>();
        gateCollider.radius = 2;
        gateCollider.isTrigger = true;
        GameObject gateGfx = Ui.Obj("GateGraphics", gateGo.transform);
        gateGfx.AddComponent<SpriteRenderer>().sprite = Ui.Blank;
        Gate gate = gateGo.AddComponent<Gate>();
        gate.GateGraphics = gateGfx.transform;
        gate.StartScale = Vector3.one;
        gate.DistanceCutoff = 30;
        gate.DistanceFactor = 100;
        gate.PowFact = 2;

        GameObject fogGo = Ui.Obj("FogOfWar");
        fogGo.transform.position = new Vector3(0, 0, -1);
        fogGo.AddComponent<MeshFilter>();
        fogGo.AddComponent<MeshRenderer>();
        FogOfWar fog = fogGo.AddComponent<FogOfWar>();
        fog.MeshToRedraw = fogGo.AddComponent<FogOfWarMesh>();
    }

    /// <summary>
    /// The player's controller: it takes over the player's person after loading and reads the
    /// PlayerInput's actions each frame; the button actions call the game's handlers.
    /// </summary>
    static void BuildPlayer()
    {
        GameObject go = Ui.Obj("PlayerController");
        PlayerController pc = go.AddComponent<PlayerController>();
        pc.RotateSensitivity = 50;
        pc.RotSennsitivity = -1; // look right turns the ship clockwise
        pc.Interactables = Prefabs.InteractablesMask;
        pc.ConsidersColliders = Prefabs.ObstaclesMask;
        s_PlayerController = pc;
    }

    static PlayerController s_PlayerController;

    /// <summary>The PlayerInput's events, wired once InterfaceCore exists (BuildUi).</summary>
    static void WirePlayerInput()
    {
        InterfaceCore ic = s_Interface;
        PlayerController pc = s_PlayerController;
        InputAsset.AddPlayerInput(pc.gameObject,
            ("Roll", pc, "TryRoll"),
            ("Interact", pc, "Interact"),
            ("ButtonSouth", ic, "SendButtonSouth"),
            ("ButtonNorth", ic, "SendButtonNorth"),
            ("ButtonEast", ic, "SendButtonEast"),
            ("ButtonWest", ic, "SendButtonWest"),
            ("Escape", ic, "SendButtonEscape"),
            ("ButtonL", ic, "SendButtonL"),
            ("ButtonR", ic, "SendButtonR"),
            ("TabMenu", ic, "SwitchTabMenu"));
    }
}
