/*
 * Builds every canvas of the PlayMode scene and hooks the menus into InterfaceCore and the
 * player's input. Build calls BuildUi last, after the cameras, managers, world and player exist,
 * because the HUD minimap and the map window render through s_MinimapCamera and s_MapCamera. The
 * list views take s_EventSystem for their drags, and WirePlayerInput needs s_Interface and
 * s_PlayerController. Builders share two static caches: the eight map-marker prefabs in s_Markers
 * and the drag icon in s_DragIcon. Build resets both, so each scene build makes them once and
 * every list and map container of that build reuses them.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The PlayMode scene's canvases: the in-game HUD (interact label, minimap, quest indicator, urgent
/// event banner, travel label, module labels, speech replicas, on-screen text, boss bars, health
/// bars), the menus InterfaceCore holds (pause, death, tab menu with inventory/map/quests/events,
/// equipment/resource shops, repair shop, harbour, dialogue, talk-to, adventure, quantity selector,
/// item description), the loading bar and loading screen, the black screen, the test-version
/// limiter and the settings. Menus are hidden the way the game hides them: moved off screen.
/// </summary>
public static partial class PlayModeScene
{
    // ---------------------------------------------------------------- helpers

    /// <summary>A panel: an Image background of the given size at the given local position.</summary>
    static GameObject Panel(string name, Transform parent, Vector2 size, Vector3 localPos, bool active = true)
    {
        // Ui.Area gives the RectTransform its size and local position. The dark, 90% opaque Image
        // is the backing shared by every menu built through Panel. Passing active false builds it
        // hidden, which the item description's comparison cards rely on.
        GameObject go = Ui.Area(name, parent, size, localPos, active);
        go.AddComponent<Image>().color = new Color(0.1f, 0.1f, 0.15f, 0.9f);
        return go;
    }

    static TextMeshProUGUI Tmp(string name, Transform parent, string text = "")
    {
        // TextMeshPro label under parent. The text defaults to empty, and most labels built here
        // are left blank.
        TextMeshProUGUI t = Ui.UiObj(name, parent).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    static Image Icon(string name, Transform parent)
    {
        // An Image showing Ui.Blank; every item, hull, slot and portrait picture in these menus is
        // made this way.
        Image i = Ui.Image(name, parent);
        i.sprite = Ui.Blank;
        return i;
    }

    /// <summary>A list row prefab: an Image (tinted when chosen) and a Button whose click calls target.method.</summary>
    static GameObject RowPrefab(string name, Vector2 size)
    {
        // The row is built with no parent, so it sits outside any canvas until Prefab turns it
        // into a prefab for a list to clone. No listener is added here: each builder calls WireRow
        // once it has added the representation component that the click must reach.
        GameObject go = Ui.UiObj(name, null);
        Ui.Rt(go).sizeDelta = size;
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        return go;
    }

    static void WireRow(GameObject row, Object target, string method, object argument = null)
    {
        // The listener names the method by string, so method must match a method on target's type.
        // The argument, when given, is passed to that method on every click.
        row.GetComponent<Button>().onClick.AddPersistentListener(target, method, argument);
    }

    /// <summary>The icon that follows the pointer while a list row is dragged.</summary>
    static GameObject DragIcon()
    {
        // Made on first use and then handed to every inventory, equipment-slot and shop row, so
        // they all share one 48×48 drag icon. Build clears s_DragIcon, so a new scene build makes
        // a fresh one.
        if (s_DragIcon == null)
        {
            GameObject go = Ui.UiObj("DragIcon", null);
            Ui.Rt(go).sizeDelta = new Vector2(48, 48);
            go.AddComponent<Image>().sprite = Ui.Blank;
            s_DragIcon = Prefab(go);
        }
        return s_DragIcon;
    }
    static GameObject s_DragIcon;

    /// <summary>
    /// A scroll list: parent/&lt;name&gt;Scroll/&lt;viewport&gt;/&lt;name&gt;Content; returns the content (where the
    /// list component goes and the rows are put).
    /// </summary>
    static GameObject ScrollList(string name, Transform parent, Vector2 size, Vector3 localPos, string viewportName = null)
    {
        // Only the outer object carries the ScrollRect. The viewport below it clips with
        // RectMask2D, and the content is what the caller gets back.
        GameObject scroll = Ui.Area(name + "Scroll", parent, size, localPos);
        ScrollRect sr = scroll.AddComponent<ScrollRect>();
        // viewportName lets a caller give the viewport a fixed name. The cargo list passes
        // "ViewportItem" so drops can be recognised on it.
        GameObject viewport = Ui.Area(viewportName ?? name + "Viewport", scroll.transform, size, Vector3.zero);
        viewport.AddComponent<Image>().color = new Color(0, 0, 0, 0.2f);
        viewport.AddComponent<RectMask2D>();
        // Content starts at the list's width and zero height, and its y of size.y/2 puts it on the
        // viewport's top edge. For the 600-high cargo list that is y = 300.
        GameObject content = Ui.Area(name + "Content", viewport.transform, new Vector2(size.x, 0), new Vector3(0, size.y / 2f, 0));
        sr.viewport = Ui.Rt(viewport);
        sr.content = Ui.Rt(content);
        // Only vertical scrolling; every list built with this helper is a column of rows.
        sr.horizontal = false;
        return content;
    }

    // ---------------------------------------------------------------- the canvases

    static void BuildUi()
    {
        // The HUD is built before InterfaceCore because BuildHud fills s_InteractableLabel, which
        // Common.InterfaceCore takes below.
        Canvas hud = Ui.ScreenCanvas("InGameUI");
        BuildHud(hud.transform);

        Canvas menus = Ui.ScreenCanvas("Menus");
        // Sorting order 10 draws the menus over the HUD canvas, which keeps its default order.
        menus.sortingOrder = 10;
        Transform m = menus.transform;

        // s_Interface is set here and read later by WirePlayerInput. Every menu builder below
        // hangs its panel under the Menus canvas m.
        InterfaceCore ic = Common.InterfaceCore(hud, s_InteractableLabel);
        s_Interface = ic;

        // The item description and the quantity selector are built here but not assigned to
        // InterfaceCore in this method.
        ItemDescription description = BuildItemDescription(m);
        BuildQuantitySelector(m);
        ic.tabMenu = BuildTabMenu(m);
        // The repair shop must exist first, since both shops below take it as their repairShop.
        RepairShop repair = BuildRepairShop(m);
        // Only the equipment shop passes true and gets the ShopRepair button. The resource shop
        // shares the repair shop reference but has no button to reach it.
        ic.EquipShop = BuildShop("EquipShop", "Shop", "EquipBuyItem", "EquipSellItem", m, repair, true);
        ic.ResourceShop = BuildShop("ResourceShop", "Resource", "ResourceBuyItem", "ResourceSellItem", m, repair, false);
        // Closes the cycle between the two shops: the repair shop points back to the equipment
        // shop, which exists only after the line above.
        repair.Workshop = ic.EquipShop;
        ic.hullShop = BuildHullShop(m);
        ic.nodeView = BuildNodeView(m);
        ic.CommunicatePanel = BuildTalkToPanel(m);
        BuildAdventurePlayer(m);
        BuildDeathPanel(m);
        PauseMenu pause = BuildPauseMenu(m);
        ic.Pause = pause;

        // The on-screen pause button (top right, under the minimap).
        Button pauseButton = Ui.Button("PauseButton", hud.transform, ic, "OpenPauseMenu", null, "Pause");
        // On a 1920×1080 screen this gives (900, 220). The minimap spans y from 135 to 385, so the
        // button sits below it.
        pauseButton.transform.localPosition = new Vector3(Screen.width / 2f - 60, Screen.height / 2f - 320, 0);

        // Settings, reached from the pause menu (panel parked off screen until opened).
        Canvas settings = SettingsCanvas.Build(null, null, pause, s_Actions, true);
        // Order 20 puts the settings over the Menus canvas (10), so it covers the pause menu that
        // opens it. The same s_Actions asset the PlayerInput uses is handed in.
        settings.sortingOrder = 20;
        // The pause menu reaches the settings through the SettingsMenu component on the canvas
        // that SettingsCanvas.Build returns.
        pause.settings = settings.GetComponent<SettingsMenu>();

        // The overlay canvases stack as test limiter 25, loading bar 30, black screen 35, loading
        // screen 40. The loading screen therefore covers everything, including the black screen.
        BuildLoadingBar();
        BuildLoadingScreen();
        BuildBlackScreen();
        BuildTestVersionLimiter();

        // Must run last: it reads s_Interface, which is set only after the HUD and InterfaceCore
        // exist.
        WirePlayerInput();
    }

    // ---------------------------------------------------------------- HUD

    static GameObject s_InteractableLabel;

    static void BuildHud(Transform hud)
    {
        // w and h are half the screen, because canvas-local positions are measured from the
        // centre. On 1920×1080, w = 960 and h = 540.
        float w = Screen.width / 2f, h = Screen.height / 2f;

        // Label over the player's ship naming what it points at (InterfaceCore moves it off screen when idle).
        s_InteractableLabel = Ui.Area("InteractableLabel", hud, new Vector2(300, 40), Vector3.up * 10003);
        Ui.Text("InteractableText", s_InteractableLabel.transform);

        // Date and time, money, map name.
        Text time = Ui.Text("TimeText", hud);
        // Upper left: on 1920×1080 the time sits at (-810, 510) and the money 30 units below it.
        time.transform.localPosition = new Vector3(-w + 150, h - 30, 0);
        time.gameObject.AddComponent<TimeShower>();
        Text money = Ui.Text("MoneyText", hud);
        money.transform.localPosition = new Vector3(-w + 150, h - 60, 0);
        money.gameObject.AddComponent<MoneyShower>();
        Text mapName = Ui.Text("MapNameText", hud);
        mapName.transform.localPosition = new Vector3(0, h - 30, 0);
        mapName.gameObject.AddComponent<MapNameShower>();

        // Minimap: markers of the minimap camera's view.
        GameObject mini = Ui.Area("Minimap", hud, new Vector2(250, 250), new Vector3(w - 150, h - 150, 0));
        mini.AddComponent<Image>().color = new Color(0, 0, 0, 0.5f);
        // The HUD minimap shows what s_MinimapCamera sees. This is the first MapContainer call, so
        // it creates the shared marker prefabs.
        MapContainer(mini, s_MinimapCamera);

        // Tracked quest.
        GameObject quest = Panel("CurrentQuestIndicator", hud, new Vector2(350, 120), new Vector3(w - 200, 0, 0));
        // Centred at w-200 and 350 wide, the panel's right edge lands 25 units inside the screen
        // edge, halfway up.
        CurrentQuestIndicator cqi = quest.AddComponent<CurrentQuestIndicator>();
        cqi.QuestName = Ui.Text("IndicatorQuestName", quest.transform);
        cqi.QuestObjective = Ui.Text("IndicatorQuestObjective", quest.transform);
        cqi.Deadline = Ui.Text("IndicatorQuestDeadline", quest.transform);

        // Urgent event banner (slides down from above the top edge).
        // It slides up into its place (StartPosition, read in Start) and stays there, showing the last event.
        GameObject urgent = Panel("UrgentEventMarker", hud, new Vector2(500, 100), new Vector3(0, h - 200, 0));
        // The three texts are the event's name, description and starter. Delay is set to 1.
        UrgentEventMarker uem = urgent.AddComponent<UrgentEventMarker>();
        uem.Name = Ui.Text("UrgentEventName", urgent.transform);
        uem.Description = Ui.Text("UrgentEventDescription", urgent.transform);
        uem.Starter = Ui.Text("UrgentEventStarter", urgent.transform);
        uem.Delay = 1;

        // Name of the map being travelled to.
        GameObject travel = Ui.Area("MapTravelLabel", hud, new Vector2(600, 80), new Vector3(0, h * 3, 0));
        MapTravelLabel mtl = travel.AddComponent<MapTravelLabel>();
        mtl.Label = Tmp("MapTravelText", travel.transform);
        mtl.TimeToPosition = 1;
        mtl.StartPosition = new Vector2(0, h - 150);
        mtl.FinalPosition = new Vector2(0, h - 150);

        // Name labels over station modules.
        GameObject modules = Ui.Area("ModuleLabels", hud, Vector2.zero, Vector3.zero);
        // A zero-size anchor for SpaceBaseModuleManager, which places clones of MarkerPrefab.
        SpaceBaseModuleManager sbmm = modules.AddComponent<SpaceBaseModuleManager>();
        sbmm.MarkerPrefab = Prefabs.ModuleLabel();

        // Speech lines floating over ships.
        GameObject replicas = Ui.Area("Replicas", hud, Vector2.zero, Vector3.zero);
        // Another zero-size anchor; FloatUpReplicas clones ReplicaPrefab for each speech line.
        FloatUpReplicas fur = replicas.AddComponent<FloatUpReplicas>();
        fur.ReplicaPrefab = Prefabs.Replica();

        // Lines shown by sequences (ShowText / ClearText).
        GameObject onScreen = Ui.Area("OnScreenText", hud, new Vector2(Screen.width, Screen.height), Vector3.zero);
        // The area spans the whole screen. Each line shown is a clone of the 1200×50 prefab built
        // next.
        OnScreenText ost = onScreen.AddComponent<OnScreenText>();
        GameObject line = Ui.UiObj("OnScreenTextLine", null);
        Ui.Rt(line).sizeDelta = new Vector2(1200, 50);
        // The OnScreenTextLine's text field points at the TextMeshPro on its own object, so every
        // clone carries both.
        line.AddComponent<OnScreenTextLine>().text = line.AddComponent<TextMeshProUGUI>();
        ost.TextPrefab = Prefab(line);

        // Boss health bars.
        Common.BossHealthBars(hud, new Vector3(0, -h + 60, 0));
    }

    /// <summary>Map marker prefabs (icon image with UIMapMarker), shared by the minimap and the map window.</summary>
    static GameObject MarkerPrefab(string name, Color color)
    {
        GameObject go = Ui.UiObj(name, null);
        // A 16×16 icon. Only the colour tells the marker types apart: quest yellow, player green,
        // boss red, and so on.
        Ui.Rt(go).sizeDelta = new Vector2(16, 16);
        Image im = go.AddComponent<Image>();
        im.sprite = Ui.Blank;
        im.color = color;
        UIMapMarker marker = go.AddComponent<UIMapMarker>();
        marker.im = im;
        // Both OnMap and Arrow are given Ui.Blank.
        marker.OnMap = Ui.Blank;
        marker.Arrow = Ui.Blank;
        return Prefab(go);
    }

    /// <summary>
    /// One prefab per marker type, shared by every UIMapContainer made during one build.
    /// </summary>
    static Dictionary<UIMarker.UIMarkerType, GameObject> s_Markers;

    static UIMapContainer MapContainer(GameObject go, Camera camera)
    {
        // The first call (the HUD minimap) fills the cache with eight prefabs, and the map
        // window's call reuses them. Build sets it to null, so the next build makes new ones.
        if (s_Markers == null)
        {
            s_Markers = new Dictionary<UIMarker.UIMarkerType, GameObject>
            {
                { UIMarker.UIMarkerType.Quest, MarkerPrefab("QuestMarker", Color.yellow) },
                { UIMarker.UIMarkerType.Command, MarkerPrefab("CommandMarker", Color.cyan) },
                { UIMarker.UIMarkerType.Player, MarkerPrefab("PlayerMarker", Color.green) },
                { UIMarker.UIMarkerType.Harbour, MarkerPrefab("HarbourMarker", Color.blue) },
                { UIMarker.UIMarkerType.Market, MarkerPrefab("MarketMarker", Color.magenta) },
                { UIMarker.UIMarkerType.Workshop, MarkerPrefab("WorkshopMarker", Color.gray) },
                { UIMarker.UIMarkerType.UserMarker, MarkerPrefab("UserMarker", Color.white) },
                { UIMarker.UIMarkerType.Boss, MarkerPrefab("BossMarker", Color.red) },
            };
        }
        // Each container has its own camera: s_MinimapCamera for the HUD and s_MapCamera for the
        // map window. Both take the same marker prefabs.
        UIMapContainer c = go.AddComponent<UIMapContainer>();
        c.RenderCamera = camera;
        c.QuestMarker = s_Markers[UIMarker.UIMarkerType.Quest];
        c.CommandMarker = s_Markers[UIMarker.UIMarkerType.Command];
        c.PlayerMarker = s_Markers[UIMarker.UIMarkerType.Player];
        c.HarbourMarker = s_Markers[UIMarker.UIMarkerType.Harbour];
        c.MarketMarker = s_Markers[UIMarker.UIMarkerType.Market];
        c.WorkshopMarker = s_Markers[UIMarker.UIMarkerType.Workshop];
        c.UserMarker = s_Markers[UIMarker.UIMarkerType.UserMarker];
        c.BossMarker = s_Markers[UIMarker.UIMarkerType.Boss];
        c.Priorities = new List<int> { 0, 1 };
        return c;
    }

    // ---------------------------------------------------------------- pause, death

    static PauseMenu BuildPauseMenu(Transform parent)
    {
        // Parked 4000 units up, off screen like the other menus.
        GameObject go = Panel("PauseMenu", parent, new Vector2(500, 600), Vector3.up * 4000);
        PauseMenu pause = go.AddComponent<PauseMenu>();
        Transform p = go.transform;
        Ui.Text("PauseTitle", p, "Paused");
        // The four buttons are kept in PauseMenu.Buttons in this order: Save, Settings, Main menu,
        // Resume.
        pause.Buttons = new List<Button>
        {
            Ui.Button("PauseSave", p, pause, "Save", null, "Save"),
            Ui.Button("PauseSettings", p, pause, "OpenSettings", null, "Settings"),
            Ui.Button("PauseMainMenu", p, pause, "MainMenu", null, "Main menu"),
            Ui.Button("PauseResume", p, pause, "Close", null, "Resume"),
        };

        // Console: runs the typed Lua as a sequence.
        GameObject console = Ui.Area("Console", p, new Vector2(480, 80), new Vector3(0, -250, 0));
        // The launcher reads the Lua from SequenceText; the ConsoleRun button calls its
        // ActivateSequence.
        PauseMenuSequenceLauncher launcher = console.AddComponent<PauseMenuSequenceLauncher>();
        GameObject field = Ui.Area("ConsoleField", console.transform, new Vector2(380, 40), new Vector3(-50, 0, 0));
        field.AddComponent<Image>();
        TMP_InputField input = field.AddComponent<TMP_InputField>();
        // A TMP_InputField shows what is typed only through its textComponent, so the label is
        // made a child of the field.
        input.textComponent = Tmp("ConsoleFieldText", field.transform);
        launcher.SequenceText = input;
        Ui.Button("ConsoleRun", console.transform, launcher, "ActivateSequence", null, "Run");
        return pause;
    }

    static void BuildDeathPanel(Transform parent)
    {
        // Its two buttons call the DeathPanel's GoToMainMenu and ReloadSaveGame.
        GameObject go = Panel("DeathPanel", parent, new Vector2(500, 300), Vector3.up * 4000);
        DeathPanel death = go.AddComponent<DeathPanel>();
        Ui.Text("DeathTitle", go.transform, "Your ship was destroyed");
        Ui.Button("DeathMainMenu", go.transform, death, "GoToMainMenu", null, "Main menu");
        Ui.Button("DeathReload", go.transform, death, "ReloadSaveGame", null, "Reload");
    }

    // ---------------------------------------------------------------- tab menu

    static TabMenu BuildTabMenu(Transform parent)
    {
        // The root is a full-screen area at the centre that holds the TabMenu component. Only the
        // 1600×900 panel inside it, its Menu, starts parked 10000 units up.
        GameObject root = Ui.Area("TabMenu", parent, new Vector2(Screen.width, Screen.height), Vector3.zero);
        TabMenu tab = root.AddComponent<TabMenu>();
        GameObject menu = Panel("TabMenuPanel", root.transform, new Vector2(1600, 900), Vector3.up * 10000f);
        tab.Menu = menu;
        tab.orPos = Vector3.zero;
        tab.Offset = Vector3.zero;
        Transform m = menu.transform;

        // The argument 0..3 given to SelectWindow is the index of the matching window in
        // tab.windows below.
        Button tabInventory = Ui.Button("TabInventory", m, tab, "SelectWindow", 0, "Inventory");
        Button tabMap = Ui.Button("TabMap", m, tab, "SelectWindow", 1, "Map");
        Button tabQuests = Ui.Button("TabQuests", m, tab, "SelectWindow", 2, "Quests");
        Button tabEvents = Ui.Button("TabEvents", m, tab, "SelectWindow", 3, "Events");
        Ui.Button("TabClose", m, tab, "Close", null, "Close");
        // The four tab buttons land at x = -600, -400, -200 and 0, all at y = 420. TabClose keeps
        // its own position.
        float x = -600;
        foreach (Button b in new[] { tabInventory, tabMap, tabQuests, tabEvents })
        {
            b.transform.localPosition = new Vector3(x, 420, 0);
            x += 200;
        }

        // Each window gets its tab button's Image as SelectorIm. Only the inventory starts in
        // place, at zero; the other three are parked 4000 units to the left.
        tab.windows = new List<TabMenuWindow>
        {
            BuildInventoryWindow(m, tabInventory.GetComponent<Image>(), Vector3.zero),
            BuildMapWindow(m, tabMap.GetComponent<Image>(), Vector3.left * 4000),
            BuildQuestWindow(m, tabQuests.GetComponent<Image>(), Vector3.left * 4000),
            BuildEventWindow(m, tabEvents.GetComponent<Image>(), Vector3.left * 4000),
        };
        // ChosenWindow 0 matches the inventory, the one window built in view.
        tab.ChosenWindow = 0;
        return tab;
    }

    static TabMenuWindow BuildInventoryWindow(Transform parent, Image selector, Vector3 pos)
    {
        GameObject go = Ui.Area("InventoryWindow", parent, new Vector2(1500, 800), pos);
        InventoryEquipmentWindow win = go.AddComponent<InventoryEquipmentWindow>();
        win.SelectorIm = selector;
        Transform w = go.transform;

        // Cargo list; its viewport is named "ViewportItem" (dropping a slot's item there unequips it).
        GameObject items = ScrollList("Items", w, new Vector2(600, 600), new Vector3(-400, -50, 0), "ViewportItem");
        ContainerView list = items.AddComponent<ContainerView>();
        list.View = win;
        list.representations = new List<ContainerViewItemRepresentation>();
        // The list needs the scene's EventSystem to raycast while a row is dragged.
        list.eventSystem = s_EventSystem;
        list.chosenColor = Color.gray;
        list.idleColor = Color.white;
        // Rows use the chosen/idle tints above, a 5-unit DownOffset and a ConstOffset 25 units
        // down. The same pair of offsets recurs in most lists here.
        list.DownOffset = 5;
        list.ConstOffset = new Vector3(0, -25, 0);
        list.Representation = InventoryItemPrefab();
        win.ItemList = list;

        // Equipment slots of the ship.
        GameObject slots = Ui.Area("EquipmentArea", w, new Vector2(700, 300), new Vector3(350, 200, 0));
        GameObject slotsViewport = Ui.Area("EquipmentViewport", slots.transform, new Vector2(700, 300), Vector3.zero);
        GameObject slotsContent = Ui.Area("EquipmentContent", slotsViewport.transform, new Vector2(700, 300), Vector3.zero);
        // Two empty lists: one for attack slots and one for other equipment. EquipOffset (0, -120)
        // is the step between the two rows, against a ConstOffset of (-300, 60).
        InventoryEquipmentView equip = slotsContent.AddComponent<InventoryEquipmentView>();
        equip.View = win;
        equip.rowAttack = new List<EquipmentSlotRepresentation>();
        equip.rowEquip = new List<EquipmentSlotRepresentation>();
        equip.DownOffset = 10;
        equip.ConstOffset = new Vector3(-300, 60, 0);
        equip.EquipOffset = new Vector3(0, -120, 0);
        equip.Representation = EquipmentSlotPrefab();
        win.equipmentView = equip;

        // Hull picture and the ship's figures.
        win.HullImage = Icon("HullImage", w);
        win.HullImage.transform.localPosition = new Vector3(350, -100, 0);
        // The ShipInfo text carries the InventoryInfo component. ShipHullName is a separate text
        // given to it as Name.
        Text info = Ui.Text("ShipInfo", w);
        info.transform.localPosition = new Vector3(350, -250, 0);
        InventoryInfo ii = info.gameObject.AddComponent<InventoryInfo>();
        ii.Name = Ui.Text("ShipHullName", w);
        win.Info = ii;

        Ui.Button("EquipButton", w, win, "Equip", null, "Equip");
        Ui.Button("ConfirmEquip", w, win, "ConfirmEquip", null, "Confirm");
        Ui.Button("UnequipButton", w, win, "UnEquip", null, "Unequip");
        // Drop calls the window's SendButtonWest, the same method name the west face button calls
        // on InterfaceCore.
        Ui.Button("DropButton", w, win, "SendButtonWest", null, "Drop");
        Ui.Button("InventoryCancel", w, win, "Cancel", null, "Cancel");
        return win;
    }

    static GameObject InventoryItemPrefab()
    {
        // 600 wide, matching the cargo list it fills.
        GameObject go = RowPrefab("InventoryItem", new Vector2(600, 40));
        ContainerViewItemRepresentation rep = go.AddComponent<ContainerViewItemRepresentation>();
        Transform t = go.transform;
        rep.Name = Ui.Text("InventoryItemName", t);
        rep.Type = Ui.Text("InventoryItemType", t);
        rep.Parameters = Ui.Text("InventoryItemParameters", t);
        rep.Icon = Icon("InventoryItemIcon", t);
        rep.Params = Tmp("InventoryItemParams", t);
        // The shared drag icon; the equipment slots and shop rows take the same one.
        rep.DragPref = DragIcon();
        WireRow(go, rep, "OnSelected");
        return Prefab(go);
    }

    static GameObject EquipmentSlotPrefab()
    {
        GameObject go = RowPrefab("EquipmentSlot", new Vector2(100, 100));
        EquipmentSlotRepresentation rep = go.AddComponent<EquipmentSlotRepresentation>();
        Transform t = go.transform;
        rep.Type = Ui.Text("EquipmentSlotType", t);
        rep.ItemName = Ui.Text("EquipmentSlotItem", t);
        rep.Icon = Icon("EquipmentSlotIcon", t);
        rep.DragPref = DragIcon();
        // Slot clicks call OnSelect with true as the argument. Slots are 100×100 squares rather
        // than list rows.
        WireRow(go, rep, "OnSelect", true);
        return Prefab(go);
    }

    static TabMenuWindow BuildMapWindow(Transform parent, Image selector, Vector3 pos)
    {
        GameObject go = Ui.Area("MapWindow", parent, new Vector2(1500, 800), pos);
        MapWindow win = go.AddComponent<MapWindow>();
        win.SelectorIm = selector;
        // The big map: clicking it (Macromap) puts the user marker there.
        GameObject view = Ui.Area("MapView", go.transform, new Vector2(780, 780), Vector3.zero);
        view.AddComponent<Image>().color = new Color(0, 0, 0, 0.6f);
        win.Map = MapContainer(view, s_MapCamera);
        view.AddComponent<Macromap>();
        return win;
    }

    static TabMenuWindow BuildQuestWindow(Transform parent, Image selector, Vector3 pos)
    {
        GameObject go = Ui.Area("QuestWindow", parent, new Vector2(1500, 800), pos);
        QuestWindow win = go.AddComponent<QuestWindow>();
        win.SelectorIm = selector;
        Transform w = go.transform;
        // QuestWindow holds the list content's transform, not a list component.
        win.List = ScrollList("QuestList", w, new Vector2(500, 700), new Vector3(-450, 0, 0)).transform;
        win.QuestDescription = Ui.Text("QuestDescription", w);
        win.QuestDescription.transform.localPosition = new Vector3(250, 200, 0);
        win.QuestShort = Ui.Text("QuestShort", w);
        win.QuestShort.transform.localPosition = new Vector3(250, -100, 0);
        win.NoQuest = Ui.Text("NoQuest", w, "No quests taken");
        // The "No quests taken" text starts disabled.
        win.NoQuest.enabled = false;
        // The Track button calls the window's TrackSelected and is also stored as its Tracking
        // field.
        win.Tracking = Ui.Button("QuestTrack", w, win, "TrackSelected", null, "Track");
        win.Tracking.transform.localPosition = new Vector3(250, -350, 0);
        win.DownOffset = 5;
        win.ConstOffset = new Vector3(0, -25, 0);

        GameObject row = RowPrefab("QuestItem", new Vector2(500, 40));
        QuestRepresentation rep = row.AddComponent<QuestRepresentation>();
        rep.Name = Ui.Text("QuestItemName", row.transform);
        WireRow(row, rep, "OnThisChosen");
        win.Representation = Prefab(row);
        return win;
    }

    static TabMenuWindow BuildEventWindow(Transform parent, Image selector, Vector3 pos)
    {
        GameObject go = Ui.Area("EventWindow", parent, new Vector2(1500, 800), pos);
        EventWindow win = go.AddComponent<EventWindow>();
        win.SelectorIm = selector;
        Transform w = go.transform;
        win.List = ScrollList("EventList", w, new Vector2(500, 700), new Vector3(-450, 0, 0)).transform;
        win.LongDescription = Tmp("EventDescription", w);
        win.LongDescription.transform.localPosition = new Vector3(250, 100, 0);
        win.Tracking = Ui.Button("EventTrack", w, null, null, null, "Track");
        win.Tracking.transform.localPosition = new Vector3(250, -350, 0);
        // HeightIncrement 40 equals the 40-high EventItem rows built below.
        win.HeightIncrement = 40;
        win.DownOffset = 5;
        win.ConstOffset = new Vector3(0, -25, 0);

        GameObject row = RowPrefab("EventItem", new Vector2(500, 40));
        EventTabMenuRepresentation rep = row.AddComponent<EventTabMenuRepresentation>();
        rep.Name = Ui.Text("EventItemName", row.transform);
        // The row's Description field is given the text named EventItemStarter.
        rep.Description = Ui.Text("EventItemStarter", row.transform);
        WireRow(row, rep, "OnThisChosen");
        win.Representation = Prefab(row);
        return win;
    }

    // ---------------------------------------------------------------- shops

    /// <summary>
    /// A BasicShop: panel/ShopView/... (the station's goods, ToBuy) and panel/ShipView/... (the ship's
    /// cargo, ToSell) - the names the row drags drop onto - with base name, money and buttons
    /// &lt;prefix&gt;Buy, &lt;prefix&gt;Sell (both BuySell: it acts on the list whose row was chosen last),
    /// &lt;prefix&gt;Buy10, &lt;prefix&gt;Close, and on the equipment shop ShopRepair (repair mode).
    /// </summary>
    static BasicShop BuildShop(string name, string prefix, string buyRow, string sellRow, Transform parent, RepairShop repair, bool repairButton)
    {
        // Each shop panel is 1500×850 and parked 10000 units up.
        GameObject go = Panel(name, parent, new Vector2(1500, 850), Vector3.up * 10000);
        BasicShop shop = go.AddComponent<BasicShop>();
        shop.repairShop = repair;
        Transform p = go.transform;

        // The station's goods sit on the left under ShopView, and the ship's cargo on the right
        // under ShipView, each in a 650×650 list.
        GameObject shopSide = Ui.Area("ShopView", p, new Vector2(650, 650), new Vector3(-380, -50, 0));
        GameObject buy = ScrollList(prefix + "Buy", shopSide.transform, new Vector2(650, 650), Vector3.zero);
        // IsBuy is true only for the ToBuy list. ToSell at 690 gets false.
        shop.ToBuy = ShoppingView(buy, shop, true, buyRow);

        GameObject shipSide = Ui.Area("ShipView", p, new Vector2(650, 650), new Vector3(380, -50, 0));
        GameObject sell = ScrollList(prefix + "Sell", shipSide.transform, new Vector2(650, 650), Vector3.zero);
        shop.ToSell = ShoppingView(sell, shop, false, sellRow);

        shop.BaseName = Ui.Text(prefix + "BaseName", p);
        shop.BaseName.transform.localPosition = new Vector3(0, 380, 0);
        shop.MoneyIndicator = Ui.Text(prefix + "Money", p);
        shop.MoneyIndicator.transform.localPosition = new Vector3(0, 340, 0);

        Ui.Button(prefix + "Buy", p, shop, "BuySell", null, "Buy");
        Ui.Button(prefix + "Sell", p, shop, "BuySell", null, "Sell");
        Ui.Button(prefix + "Buy10", p, shop, "BuySell10", null, "x10");
        // Only the equipment shop passes repairButton true.
        if (repairButton) Ui.Button(prefix + "Repair", p, shop, "ChangeToRepairMode", null, "Repair");
        Ui.Button(prefix + "Close", p, shop, "Close", null, "Close");
        return shop;
    }

    /// <summary>
    /// rowName prefixes every child's name, so the buy and sell rows of both shops get distinct
    /// names such as EquipBuyItemPrice or ResourceSellItemPrice.
    /// </summary>
    static ShoppingView ShoppingView(GameObject content, BasicShop shop, bool isBuy, string rowName)
    {
        ShoppingView view = content.AddComponent<ShoppingView>();
        view.Shop = shop;
        view.IsBuy = isBuy;
        view.representations = new List<ShopItemRepresentation>();
        view.eventSystem = s_EventSystem;
        view.DownOffset = 5;
        view.ConstOffset = new Vector3(0, -25, 0);

        // 650 wide, matching the 650-wide lists.
        GameObject row = RowPrefab(rowName, new Vector2(650, 40));
        ShopItemRepresentation rep = row.AddComponent<ShopItemRepresentation>();
        Transform t = row.transform;
        rep.Name = Ui.Text(rowName + "Name", t);
        rep.Type = Ui.Text(rowName + "Type", t);
        rep.Parameters = Ui.Text(rowName + "Parameters", t);
        rep.Price = Ui.Text(rowName + "Price", t);
        rep.Icon = Icon(rowName + "Icon", t);
        rep.PriceT = Tmp(rowName + "PriceT", t);
        rep.Params = Tmp(rowName + "Params", t);
        rep.DragPref = DragIcon();
        WireRow(row, rep, "OnSelected");
        view.Representation = Prefab(row);
        return view;
    }

    static RepairShop BuildRepairShop(Transform parent)
    {
        GameObject go = Panel("RepairShop", parent, new Vector2(1500, 850), Vector3.up * 10000);
        RepairShop shop = go.AddComponent<RepairShop>();
        Transform p = go.transform;

        // The repair list takes the left side, where the shops keep their station goods.
        GameObject content = ScrollList("Repair", p, new Vector2(650, 650), new Vector3(-380, -50, 0));
        RepairView view = content.AddComponent<RepairView>();
        view.Shop = shop;
        // Set up like a sell list: IsBuy is false and it is stored as the shop's ToSell.
        view.IsBuy = false;
        view.representations = new List<RepairItemRepresentation>();
        view.eventSystem = s_EventSystem;
        view.DownOffset = 5;
        view.ConstOffset = new Vector3(0, -25, 0);
        GameObject row = RowPrefab("RepairItem", new Vector2(650, 40));
        RepairItemRepresentation rep = row.AddComponent<RepairItemRepresentation>();
        Transform t = row.transform;
        rep.Name = Ui.Text("RepairItemName", t);
        rep.Type = Ui.Text("RepairItemType", t);
        rep.Parameters = Ui.Text("RepairItemParameters", t);
        rep.Price = Ui.Text("RepairItemPrice", t);
        rep.Icon = Icon("RepairItemIcon", t);
        rep.PriceT = Tmp("RepairItemPriceT", t);
        rep.Params = Tmp("RepairItemParams", t);
        // IfEquiped is the only label here built with text, "Equipped".
        rep.IfEquiped = Tmp("RepairItemEquipped", t, "Equipped");
        WireRow(row, rep, "OnSelected");
        view.Representation = Prefab(row);
        shop.ToSell = view;

        // The right-hand panel shows the chosen item: label, short and long descriptions, icon and
        // cost.
        GameObject itemView = Ui.Area("RepairItemView", p, new Vector2(650, 650), new Vector3(380, -50, 0));
        RepairItemView riv = itemView.AddComponent<RepairItemView>();
        riv.Label = Tmp("RepairViewLabel", itemView.transform);
        riv.ShortDescr = Tmp("RepairViewShort", itemView.transform);
        riv.LongDescr = Tmp("RepairViewLong", itemView.transform);
        riv.Icon = Icon("RepairViewIcon", itemView.transform);
        riv.Cost = Tmp("RepairViewCost", itemView.transform);
        shop.ItemView = riv;

        shop.BaseName = Ui.Text("RepairBaseName", p);
        shop.BaseName.transform.localPosition = new Vector3(0, 380, 0);
        shop.MoneyIndicator = Ui.Text("RepairMoney", p);
        shop.MoneyIndicator.transform.localPosition = new Vector3(0, 340, 0);

        Ui.Button("RepairButton", p, shop, "Repair", null, "Repair");
        Ui.Button("RepairToShop", p, shop, "OpenShop", null, "Shop");
        Ui.Button("RepairClose", p, shop, "Close", null, "Close");
        return shop;
    }

    static HullShop BuildHullShop(Transform parent)
    {
        GameObject go = Panel("HullShop", parent, new Vector2(1500, 850), Vector3.up * 10000);
        HullShop shop = go.AddComponent<HullShop>();
        Transform p = go.transform;

        // A horizontal strip, 1400×250, with no ScrollRect.
        GameObject strip = Ui.Area("HullScroll", p, new Vector2(1400, 250), new Vector3(0, 250, 0));
        GameObject viewport = Ui.Area("HullViewport", strip.transform, new Vector2(1400, 250), Vector3.zero);
        // x = -700 puts the content on the left edge of the 1400-wide viewport.
        GameObject content = Ui.Area("HullContent", viewport.transform, new Vector2(0, 250), new Vector3(-700, 0, 0));
        HullList list = content.AddComponent<HullList>();
        list.Shop = shop;
        list.representations = new List<HullShopRepresentation>();
        list.DownOffset = 10;
        // The 110 in ConstOffset is half of the 200-wide hull row plus 10, and DownOffset is also
        // 10.
        list.ConstOffset = new Vector3(110, 0, 0);
        GameObject row = RowPrefab("HullItem", new Vector2(200, 230));
        HullShopRepresentation rep = row.AddComponent<HullShopRepresentation>();
        rep.image = Icon("HullItemImage", row.transform);
        rep.Name = Ui.Text("HullItemName", row.transform);
        rep.Price = Ui.Text("HullItemPrice", row.transform);
        WireRow(row, rep, "OnSelectThis");
        list.Representation = Prefab(row);
        shop.List = list;

        // The hull on offer is shown on the left (x -500 and -200). The current hull's name and
        // parameters sit on the right at x 400.
        shop.icon = Icon("HullIcon", p);
        shop.icon.transform.localPosition = new Vector3(-500, -150, 0);
        shop.Name = Ui.Text("HullName", p);
        shop.Name.transform.localPosition = new Vector3(-200, 50, 0);
        shop.Params = Tmp("HullParams", p);
        shop.Params.transform.localPosition = new Vector3(-200, -150, 0);
        shop.OldName = Ui.Text("OldHullName", p);
        shop.OldName.transform.localPosition = new Vector3(400, 50, 0);
        shop.OldDescr = Tmp("OldHullParams", p);
        shop.OldDescr.transform.localPosition = new Vector3(400, -150, 0);

        Ui.Button("HullBuy", p, shop, "Buy", null, "Buy");
        Ui.Button("HullRepair", p, shop, "Repair", null, "Repair");
        Ui.Button("HullClose", p, shop, "Close", null, "Close");
        return shop;
    }

    static void BuildQuantitySelector(Transform parent)
    {
        // Parked 4000 units up.
        GameObject go = Panel("QuantitySelector", parent, new Vector2(500, 300), new Vector3(0, 4000, 0));
        QuantitySelector qs = go.AddComponent<QuantitySelector>();
        Transform p = go.transform;
        qs.Icon = Icon("QuantityIcon", p);
        qs.ActionLabel = Tmp("QuantityAction", p);
        qs.ItemName = Tmp("QuantityItem", p);
        qs.Price = Tmp("QuantityPrice", p);
        qs.Counter = Tmp("QuantityCounter", p);
        // The slider runs 0 to 1 and starts at 0. wholeNumbers limits it to integer quantities.
        qs.slider = Ui.Slider("QuantitySlider", p, 0, 1, 0);
        qs.slider.wholeNumbers = true;
        Ui.Button("QuantityOk", p, qs, "Action", null, "OK");
        Ui.Button("QuantityCancel", p, qs, "Cancel", null, "Cancel");
    }

    static ItemDescription BuildItemDescription(Transform parent)
    {
        // x = 100000 puts the description far to the right, off screen.
        GameObject go = Panel("ItemDescription", parent, new Vector2(400, 300), new Vector3(100000, 100, 0));
        ItemDescription d = go.AddComponent<ItemDescription>();
        Transform p = go.transform;
        d.Label = Tmp("DescriptionLabel", p);
        d.ShortDescr = Tmp("DescriptionShort", p);
        d.LongDescr = Tmp("DescriptionLong", p);
        d.Icon = Icon("DescriptionIcon", p);
        d.comparisons = new List<ItemDescriptionComparison>();
        // Two cards, built inactive, at y = 130 and y = 0, both 360 units right of the
        // description's centre.
        for (int i = 0; i < 2; i++)
        {
            // Cards of the fitted items of the same type, shown only when there are some.
            GameObject card = Panel("Comparison" + i, p, new Vector2(300, 120), new Vector3(360, 130 - 130 * i, 0), false);
            ItemDescriptionComparison c = card.AddComponent<ItemDescriptionComparison>();
            c.Label = Tmp("Comparison" + i + "Label", card.transform);
            c.ShortDescr = Tmp("Comparison" + i + "Short", card.transform);
            c.Icon = Icon("Comparison" + i + "Icon", card.transform);
            d.comparisons.Add(c);
        }
        return d;
    }

    // ---------------------------------------------------------------- dialogue, talk, adventure

    static NodeView BuildNodeView(Transform parent)
    {
        // The dialogue panel is 900×500 and parked 10000 units up.
        GameObject go = Panel("NodeView", parent, new Vector2(900, 500), Vector3.up * 10000);
        NodeView nv = go.AddComponent<NodeView>();
        Transform p = go.transform;
        nv.AskerInfo = Ui.Text("AskerName", p);
        nv.AskerIcon = Icon("AskerPortrait", p);
        nv.Description = Ui.Text("NodeDescription", p);
        nv.offset = Vector3.zero;
        // Four slots, matching the four Option buttons made in the loop.
        nv.options = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Option i calls ChooseOption(i). Its label starts empty and the button inactive; the
            // buttons step down from y = -100 to -250.
            Button b = Ui.Button("Option" + i, p, nv, "ChooseOption", i, "");
            b.transform.localPosition = new Vector3(0, -100 - 50 * i, 0);
            b.gameObject.SetActive(false);
            nv.options[i] = b.gameObject;
        }
        return nv;
    }

    static TalkToPanel BuildTalkToPanel(Transform parent)
    {
        // Built at the centre of the Menus canvas, not parked off screen like the other panels
        // here.
        GameObject go = Panel("TalkToPanel", parent, new Vector2(500, 600), Vector3.zero);
        TalkToPanel panel = go.AddComponent<TalkToPanel>();
        Transform p = go.transform;
        Ui.Text("TalkTitle", p, "Hail");
        // The list is 460×450, centred 20 units up; its rows are TalkPerson clones wired to
        // ChooseThis.
        GameObject content = ScrollList("Talk", p, new Vector2(460, 450), new Vector3(0, 20, 0));
        PersonAroundList list = content.AddComponent<PersonAroundList>();
        list.View = panel;
        list.DownOffset = 5;
        list.ConstOffset = new Vector3(0, -25, 0);
        GameObject row = RowPrefab("TalkPerson", new Vector2(460, 40));
        PersonToTalkRepresentation rep = row.AddComponent<PersonToTalkRepresentation>();
        rep.Label = Ui.Text("TalkPersonName", row.transform);
        WireRow(row, rep, "ChooseThis");
        list.Representation = Prefab(row);
        panel.list = list;
        Ui.Button("TalkChoose", p, panel, "OnChoiceMade", null, "Talk");
        Ui.Button("TalkClose", p, panel, "Close", null, "Close");
        return panel;
    }

    static void BuildAdventurePlayer(Transform parent)
    {
        // Parked 15000 units up.
        GameObject go = Panel("AdventurePlayer", parent, new Vector2(1200, 800), Vector3.up * 15000);
        AdventurePlayer ap = go.AddComponent<AdventurePlayer>();
        Transform p = go.transform;
        ap.Illustration = Icon("AdventureIllustration", p);
        ap.Description = Tmp("AdventureDescription", p);
        ap.buttons = new List<AdventurePlayerTransition>();
        for (int i = 0; i < 4; i++)
        {
            // Four 1000×50 option areas at y = -150, -210, -270 and -330.
            GameObject b = Ui.Area("AdventureOption" + i, p, new Vector2(1000, 50), new Vector3(0, -150 - 60 * i, 0));
            Image im = b.AddComponent<Image>();
            b.AddComponent<Button>();
            AdventurePlayerTransition apt = b.AddComponent<AdventurePlayerTransition>();
            apt.image = im;
            apt.Description = Tmp("AdventureOption" + i + "Text", b.transform);
            // Each option starts with a Transition whose four fields are empty strings rather than
            // null.
            apt.transition = new Transition { Destination = "", Condition = "", Description = "", Action = "" };
            // The click reaches the AdventurePlayerTransition's OnButtonPressed. Unlike RowPrefab
            // rows, these are built in place, not cloned.
            WireRow(b, apt, "OnButtonPressed");
            ap.buttons.Add(apt);
        }
    }

    // ---------------------------------------------------------------- overlays

    static void BuildLoadingBar()
    {
        Canvas c = Ui.ScreenCanvas("LoadingBar");
        c.sortingOrder = 30;
        LoadingBar lb = c.gameObject.AddComponent<LoadingBar>();
        lb.Label = Tmp("LoadingLabel", c.transform);
        lb.Progress = Tmp("LoadingProgress", c.transform);
        // The canvas starts disabled, so nothing of the bar is drawn at first.
        c.enabled = false;
    }

    /// <summary>Covers the screen until PlayerHandler.LoadLevel hides it (GameObject.Find("LoadingScreen")).</summary>
    static void BuildLoadingScreen()
    {
        Canvas c = Ui.ScreenCanvas("LoadingScreen");
        c.sortingOrder = 40;
        Image back = Ui.Image("LoadingScreenBack", c.transform);
        // A black Image as large as the screen under a "Loading..." text, on the topmost overlay
        // canvas (40).
        Ui.Rt(back).sizeDelta = new Vector2(Screen.width, Screen.height);
        back.color = Color.black;
        Ui.Text("LoadingScreenText", c.transform, "Loading...");
    }

    static void BuildBlackScreen()
    {
        Canvas c = Ui.ScreenCanvas("BlackScreen");
        c.sortingOrder = 35;
        Image image = Ui.Image("BlackScreenImage", c.transform);
        // Full-screen and fully opaque, drawn over the menus and the loading bar but under the
        // loading screen.
        Ui.Rt(image).sizeDelta = new Vector2(Screen.width, Screen.height);
        image.color = new Color(0, 0, 0, 1);
        BlackScreen bs = c.gameObject.AddComponent<BlackScreen>();
        bs.image = image;
        // Black until the new game (or its start sequence) fades it out.
        bs.BaseAlpha = 1;
        bs.TargetAlpha = 1;
        // FadeTime is 1.
        bs.FadeTime = 1;
    }

    static void BuildTestVersionLimiter()
    {
        Canvas c = Ui.ScreenCanvas("TestVersionLimiter");
        c.sortingOrder = 25;
        TestVersionLimiter tvl = c.gameObject.AddComponent<TestVersionLimiter>();
        // Limit is 500, with a canvas that starts disabled and holds only the warning text.
        tvl.Limit = 500;
        Ui.Text("TestVersionText", c.transform, "This is the edge of the test version. Turn back.");
        c.enabled = false;
    }
}
