using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The "Editor" scene as the Unity scene holds it: Core, the databases, the EntityFactory with its
/// prefabs, the map editor (MapEditor, SelectionPanel, EditRenderMode/EditorLayers, the editor
/// camera with EditorCameraMovement), the map list and loader, the map name field, the map info
/// panel, the ModeSelector with its editor and play groups, the pilot chooser, the
/// PlayerController, the loading bar, InterfaceCore, UIMap, and the EditorManager with one editor
/// prefab per template kind (EditorSceneTemplates.cs).
/// Names to click or type into:
/// map: MapList (dropdown), LoadMapButton, MapNameField (type: MapChooserEditor.Choose),
/// MapInfoName, MapInfoDescription, MapInfoOnInitialize, MapInfoOnLoad, MapInfoOnUnload (type), SaveMapButton
/// (Core.SaveAll), "Place &lt;template&gt;" (SelectionPanel's buttons), Layer0..Layer13 (toggles);
/// module: SaveModuleButton (SaveAllDBToDisk), LoadModuleButton (ReadAllDBFromDisk);
/// test play: PilotChooser (dropdown), SwitchModeButton, DialogOption0..3; BackToMenuButton;
/// template editors: Open&lt;EditorClass&gt; (e.g. OpenItemEditor), then see EditorSceneTemplates.cs.
/// World: mouseclick on empty space places the chosen template (hold leftShift for ten more),
/// on an entity selects it, key delete removes it, MoveHandle and RotateHandle (drag) move and turn it; keys w/a/s/d, "&lt;Mouse&gt;/scroll/y" and the right
/// mouse button held while the mouse moves (press &lt;Mouse&gt;/rightButton, mouse x y) move the camera.
/// The scene's Start runs in the frame after the load: wait a frame after EditorButton.
/// Rows that the editor's code instantiates get their names from EditorName (EditorSceneNames.cs).
/// </summary>
public static partial class EditorScene
{
    /// <summary>The editor camera's starting half height in world units.</summary>
    public const float CameraSize = 50f;

    static List<GameObject> s_EditorObjects;
    static List<GameObject> s_PlayObjects;

    public static void Build()
    {
        Prefabs.Layers();
        s_EditorObjects = new List<GameObject>();
        s_PlayObjects = new List<GameObject>();

        // UI events come through the EventSystem (MapEditor asks it whether the pointer is over UI).
        Ui.Add<EventSystem>("EventSystem");
        Ui.Add<EditorNamer>("EditorNamer");

        BuildCameras();
        BuildManagers();
        InterfaceCore ic = BuildInterface();
        BuildPlayer(ic);
        BuildMapEditor();
        BuildEditorUi();
        BuildModeUi();
    }

    static GameObject Prefab(GameObject go) { return Runtime.MakePrefab(go); }

    // ---------------------------------------------------------------- helpers

    static Button Button(string name, Transform parent, Object target, string method, object argument, string label, Vector3 localPos)
    {
        Button b = Ui.Button(name, parent, target, method, argument, label);
        Ui.Rt(b).sizeDelta = new Vector2(160, 30);
        b.transform.localPosition = localPos;
        return b;
    }

    static TextMeshProUGUI Tmp(string name, Transform parent, string text = "")
    {
        TextMeshProUGUI t = Ui.UiObj(name, parent).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    /// <summary>A TextMesh Pro input field whose end of edit calls target.method.</summary>
    static TMP_InputField TmpInput(string name, Transform parent, Object target, string method, Vector3 localPos)
    {
        GameObject go = Ui.Area(name, parent, new Vector2(300, 30), localPos);
        go.AddComponent<Image>();
        TMP_InputField f = go.AddComponent<TMP_InputField>();
        f.textComponent = Tmp(name + "Text", go.transform);
        if (target != null) f.onEndEdit.AddPersistentListener(target, method);
        return f;
    }

    // ---------------------------------------------------------------- world and managers

    /// <summary>
    /// The editor camera (orthographic, tagged MainCamera, EditRenderMode's culling mask picks what
    /// can be clicked, EditorCameraMovement moves it) and, for test play, the game camera that
    /// follows the chosen pilot.
    /// </summary>
    static void BuildCameras()
    {
        GameObject cam = Ui.Obj("EditorCamera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = CameraSize;
        camera.clearFlags = CameraClearFlags.SolidColor;
        camera.backgroundColor = Color.black;
        camera.cullingMask = Prefabs.EditorMask;
        cam.AddComponent<EditRenderMode>();
        EditorCameraMovement move = cam.AddComponent<EditorCameraMovement>();
        move.Speed = 20f;
        move.ScrollSpeed = 10f;
        s_EditorObjects.Add(cam);

        GameObject listener = Ui.Obj("AudioListener");
        AudioListener audioListener = listener.AddComponent<AudioListener>();

        GameObject game = Ui.Obj("GameCamera", null, false);
        game.tag = "MainCamera";
        game.transform.position = new Vector3(0, 0, -10);
        Camera main = game.AddComponent<Camera>();
        main.orthographic = true;
        main.orthographicSize = 25 * Core.FOW;
        main.clearFlags = CameraClearFlags.SolidColor;
        main.backgroundColor = Color.black;
        GameObject bg = Ui.Obj("BGCamera", game.transform);
        Camera bgCamera = bg.AddComponent<Camera>();
        bgCamera.fieldOfView = 60 * Core.FOW;
        bgCamera.depth = -1;
        bgCamera.cullingMask = 1 << Prefabs.Background;
        GameCamera gc = game.AddComponent<GameCamera>();
        gc.MainCamera = main;
        gc.BGCamera = bgCamera;
        gc.Listener = audioListener;
        gc.RelOffset = new Vector3(0, 0, -10);
        gc.LerpPar = 0.2f;
        gc.RotLer = 0.99f;
        s_PlayObjects.Add(game);
    }

    /// <summary>The scene's singletons: Core, the databases, the factories and the services the map's entities use in test play.</summary>
    static void BuildManagers()
    {
        Core core = Ui.Add<Core>("Core");
        core.ExplosionPrefab = Prefabs.Explosion();
        core.EvadeLayers = Prefabs.EvadeMask;

        // The 22 template databases, read from disk in Start (and again by LoadModuleButton).
        Common.Databases(true);

        Common.Managers(Object.FindObjectOfType<AudioListener>(), 4);
    }

    /// <summary>
    /// InterfaceCore with what test play uses: the in-game canvas (in the play group) with the
    /// interact label and the dialogue window (DialogOption0..3), a closed tab menu, the button
    /// sounds; the labels over station modules and ships, the boss health bars; the loading bar.
    /// </summary>
    static InterfaceCore BuildInterface()
    {
        Canvas hud = Ui.ScreenCanvas("InGameUI", false);
        s_PlayObjects.Add(hud.gameObject);
        GameObject label = Ui.Area("InteractableLabel", hud.transform, new Vector2(200, 30), Vector3.zero);
        Ui.Text("InteractableLabelText", label.transform);

        InterfaceCore ic = Common.InterfaceCore(hud, label);
        // The dialogue window an AI pilot's talk with the chosen pilot opens (options 1-4).
        GameObject nvGo = Ui.Area("NodeView", hud.transform, new Vector2(900, 500), Vector3.up * 10000);
        NodeView nv = nvGo.AddComponent<NodeView>();
        nv.AskerInfo = Ui.Text("AskerName", nvGo.transform);
        nv.AskerIcon = Ui.Image("AskerPortrait", nvGo.transform);
        nv.Description = Ui.Text("NodeText", nvGo.transform);
        nv.options = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            Button b = Button("DialogOption" + i, nvGo.transform, nv, "ChooseOption", i, "", new Vector3(0, -100 - 50 * i, 0));
            b.gameObject.SetActive(false);
            nv.options[i] = b.gameObject;
        }
        ic.nodeView = nv;
        TabMenu tab = Ui.Area("TabMenu", ic.transform, new Vector2(Screen.width, Screen.height), Vector3.zero).AddComponent<TabMenu>();
        tab.Menu = Ui.Area("TabMenuPanel", tab.transform, new Vector2(1600, 900), Vector3.up * 10000f);
        tab.windows = new List<TabMenuWindow>();
        ic.tabMenu = tab;

        // Labels over the map's objects, in both modes: station module names, speech lines.
        Canvas labels = Ui.ScreenCanvas("WorldLabels");
        SpaceBaseModuleManager sbmm = Ui.Area("ModuleLabels", labels.transform, Vector2.zero, Vector3.zero).AddComponent<SpaceBaseModuleManager>();
        sbmm.MarkerPrefab = Prefabs.ModuleLabel();
        FloatUpReplicas fur = Ui.Area("Replicas", labels.transform, Vector2.zero, Vector3.zero).AddComponent<FloatUpReplicas>();
        fur.ReplicaPrefab = Prefabs.Replica();
        // Mob bases register with the boss health bars when they start.
        Common.BossHealthBars(labels.transform, new Vector3(0, -Screen.height / 2f + 60, 0));

        Canvas lbCanvas = Ui.ScreenCanvas("LoadingBar");
        lbCanvas.sortingOrder = 30;
        LoadingBar lb = lbCanvas.gameObject.AddComponent<LoadingBar>();
        lb.Label = Tmp("LoadingLabel", lbCanvas.transform);
        lb.Progress = Tmp("LoadingProgress", lbCanvas.transform);
        lbCanvas.enabled = false;
        return ic;
    }

    /// <summary>
    /// The PlayerController that flies the chosen pilot in test play, reading the shared input
    /// actions (move, look, fire, roll; dialogue options by Enter/2, V/4, F/1). The editor has no
    /// shops, tab menu, pause or hail panel, so Interact, TabMenu, Escape and ButtonWest are not wired.
    /// </summary>
    static PlayerController BuildPlayer(InterfaceCore ic)
    {
        GameObject go = Ui.Obj("PlayerController");
        PlayerController pc = go.AddComponent<PlayerController>();
        pc.RotateSensitivity = 50;
        pc.RotSennsitivity = -1;
        pc.Interactables = Prefabs.InteractablesMask;
        pc.ConsidersColliders = Prefabs.EvadeMask;
        InputAsset.AddPlayerInput(go,
            ("Roll", pc, "TryRoll"),
            ("ButtonSouth", ic, "SendButtonSouth"),
            ("ButtonNorth", ic, "SendButtonNorth"),
            ("ButtonEast", ic, "SendButtonEast"));
        return pc;
    }

    /// <summary>MapEditor: picks on the layers of EditRenderMode's mask, places SelectionPanel's template.</summary>
    static void BuildMapEditor()
    {
        MapEditor editor = Ui.Add<MapEditor>("MapEditor");
        editor.Mask = Prefabs.EditorMask;
        s_EditorObjects.Add(editor.gameObject);
    }

    // ---------------------------------------------------------------- editor canvas

    static void BuildEditorUi()
    {
        Canvas canvas = Ui.ScreenCanvas("EditorUI");
        s_EditorObjects.Add(canvas.gameObject);
        Transform c = canvas.transform;
        float w = Screen.width / 2f, h = Screen.height / 2f;

        // Screen-space handles that follow the selected entity: dragged, they move and turn it.
        Ui.Area("MoveHandle", c, new Vector2(40, 40), Vector3.down * 10000).AddComponent<TDDragEditor>();
        Ui.Area("RotateHandle", c, new Vector2(120, 120), Vector3.down * 10000).AddComponent<TDRotationEditor>();

        // Template chooser for placement: one button per entity template.
        GameObject panel = Ui.Area("SelectionPanel", c, new Vector2(220, 700), new Vector3(-w + 120, 0, 0));
        SelectionPanel selection = panel.AddComponent<SelectionPanel>();
        GameObject listGo = Ui.Area("EntityTemplateList", panel.transform, new Vector2(200, 30), new Vector3(0, 330, 0));
        EntityTemplateList list = listGo.AddComponent<EntityTemplateList>();
        list.Representations = new List<EntityTemplateButton>();
        list.EntityTemplateButtonPrefab = PlaceButtonPrefab();
        list.OffsetDown = 30;
        selection.entityList = list;

        // Layer toggles: which layers the camera shows and the map editor picks.
        GameObject layers = Ui.Area("EditorLayers", c, new Vector2(160, 420), new Vector3(w - 100, 200, 0));
        EditorLayers el = layers.AddComponent<EditorLayers>();
        el.LayerRepPrefab = LayerTogglePrefab();
        el.DOffset = 30;
        el.LayerReps = new List<LayerRepresentationEditor>();

        // Map list, loader, name and info.
        float y = h - 30;
        Dropdown mapDropdown = Ui.Dropdown("MapList", c);
        Ui.Rt(mapDropdown).sizeDelta = new Vector2(200, 30);
        mapDropdown.transform.localPosition = new Vector3(-500, y, 0);
        MapList mapList = mapDropdown.gameObject.AddComponent<MapList>();
        InputField mapName = Ui.Input("MapNameField", c);
        Ui.Rt(mapName).sizeDelta = new Vector2(200, 30);
        mapName.transform.localPosition = new Vector3(-80, y, 0);
        MapChooserEditor chooser = mapName.gameObject.AddComponent<MapChooserEditor>();
        mapName.onEndEdit.AddPersistentListener(chooser, "Choose");
        LoadMapFromList loader = Ui.Add<LoadMapFromList>("MapLoader", c);
        loader.Selector = mapDropdown;
        loader.MapName = mapName;
        Button(("LoadMapButton"), c, loader, "LoadMap", null, "Load map", new Vector3(-300, y, 0));
        Button save = Button("SaveMapButton", c, Object.FindObjectOfType<Core>(), "SaveAll", null, "Save map", new Vector3(120, y, 0));
        save.onClick.AddPersistentListener(mapList, "UpdateList");

        GameObject info = Ui.Area("MapInfoPanel", c, new Vector2(320, 160), new Vector3(-300, y - 90, 0));
        MapInfoPanel mip = info.AddComponent<MapInfoPanel>();
        mip.Name = TmpInput("MapInfoName", info.transform, mip, "ModifyName", new Vector3(0, 60, 0));
        mip.Description = TmpInput("MapInfoDescription", info.transform, mip, "ModifyDescription", new Vector3(0, 40, 0));
        mip.OnInitialization = TmpInput("MapInfoOnInitialize", info.transform, mip, "ModifyOnInit", new Vector3(0, 20, 0));
        mip.OnLoad = TmpInput("MapInfoOnLoad", info.transform, mip, "ModifyOnLoad", new Vector3(0, -20, 0));
        mip.OnUnload = TmpInput("MapInfoOnUnload", info.transform, mip, "ModifyOnUnload", new Vector3(0, -60, 0));

        // Module and scene.
        DatabaseCollection db = Object.FindObjectOfType<DatabaseCollection>();
        Button("SaveModuleButton", c, db, "SaveAllDBToDisk", null, "Save module", new Vector3(320, y, 0));
        Button("LoadModuleButton", c, db, "ReadAllDBFromDisk", null, "Load module", new Vector3(500, y, 0));
        BackFromEditor back = Ui.Add<BackFromEditor>("BackFromEditor", c);
        Button("BackToMenuButton", c, back, "BackToMenu", null, "Main menu", new Vector3(w - 100, h - 30, 0));

        // Template editors: one button per editor prefab.
        EditorManager manager = Ui.UiObj("EditorManager", c).AddComponent<EditorManager>();
        manager.PrefabsEditor = new List<GameObject>();
        List<GameObject> prefabs = EditorPrefabs();
        for (int i = 0; i < prefabs.Count; i++)
        {
            string cls = EditorClasses[i].Name;
            manager.PrefabsEditor.Add(prefabs[i]);
            Button(("Open" + cls), manager.transform, manager, "OpenEditor", i, cls.Replace("Editor", ""), new Vector3(-w + 330 + 170 * (i % 8), -h + 30 + 35 * (i / 8), 0));
        }
    }

    /// <summary>The mode switch and the pilot chooser, shown in both modes.</summary>
    static void BuildModeUi()
    {
        Canvas canvas = Ui.ScreenCanvas("ModeUI");
        canvas.sortingOrder = 5;
        Transform c = canvas.transform;
        float w = Screen.width / 2f, h = Screen.height / 2f;

        Dropdown pilots = Ui.Dropdown("PilotChooser", c);
        Ui.Rt(pilots).sizeDelta = new Vector2(200, 30);
        pilots.transform.localPosition = new Vector3(w - 420, h - 70, 0);
        PersonToPlayChooser chooser = pilots.gameObject.AddComponent<PersonToPlayChooser>();
        pilots.onValueChanged.AddPersistentListener(chooser, "Select");

        ModeSelector mode = Ui.Add<ModeSelector>("ModeSelector", c);
        mode.Enabled = true;
        mode.EditorObjects = s_EditorObjects;
        mode.PlayModeObjects = s_PlayObjects;
        Button("SwitchModeButton", c, mode, "SwitchMode", null, "Edit / Play", new Vector3(w - 220, h - 70, 0));
    }

    /// <summary>SelectionPanel's row: EntityTemplateButton with its label, clicked to choose the template.</summary>
    static GameObject PlaceButtonPrefab()
    {
        GameObject go = Ui.UiObj("PlaceButton", null);
        Ui.Rt(go).sizeDelta = new Vector2(200, 28);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        EntityTemplateButton etb = go.AddComponent<EntityTemplateButton>();
        b.onClick.AddPersistentListener(etb, "OnChoiceMade");
        Ui.Text("PlaceButtonLabel", go.transform);
        EditorName.Tag(go, EditorName.Kind.Place);
        return Prefab(go);
    }

    /// <summary>EditorLayers' row: a Toggle for one layer with its name.</summary>
    static GameObject LayerTogglePrefab()
    {
        GameObject go = Ui.UiObj("LayerToggle", null);
        Ui.Rt(go).sizeDelta = new Vector2(150, 28);
        Toggle t = go.AddComponent<Toggle>();
        LayerRepresentationEditor rep = go.AddComponent<LayerRepresentationEditor>();
        t.onValueChanged.AddPersistentListener(rep, "OnChanged");
        Ui.Text("LayerToggleLabel", go.transform);
        EditorName.Tag(go, EditorName.Kind.Layer);
        return Prefab(go);
    }
}
