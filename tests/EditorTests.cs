/*
 * Drives the editor through its UI as a player would, using Game.Run commands for clicks, typing,
 * dropdowns, toggles, drags and keys, and checks the results in the editor objects, the template
 * databases and the files written. Each test enters through ToEditor, which starts the program and
 * presses the main menu's Editor button. Tests that save run inside a DataCopy, which copies
 * StreamingAssets to a new folder and marks it Active, so that ToEditor points Core's custom data
 * path there and saves land in the copy. Database maps an editor's index to the list that editor
 * shows. Most tests also require Runtime.Exceptions to be empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The editor, from the main menu's Editor button: map editor, test play, template editors, module save, back.</summary>
public class EditorTests
{
    /// <summary>A copy of the shipped data that the game reads and writes for one test (Core's custom data path).</summary>
    sealed class DataCopy : IDisposable
    {
        /// <summary>
        /// Static so that ToEditor can see the copy of the test now running; it is null outside a
        /// using block.
        /// </summary>
        public static string Active;
        /// <summary>
        /// Each copy gets its own new folder from TestGame.NewFolder.
        /// </summary>
        public readonly string Root = TestGame.NewFolder();

        public DataCopy()
        {
            string src = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            // Every file under StreamingAssets, in any subfolder, is copied under the same
            // relative path, and its folder is created first. File.Copy without overwrite throws
            // if the target exists, which a new folder avoids.
            foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(Root, Path.GetRelativePath(src, f));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            Active = Root;
        }

        /// <summary>
        /// Clears Active and turns the custom data path off, so later tests read the shipped data.
        /// The copied folder is left on disk.
        /// </summary>
        public void Dispose()
        {
            Active = null;
            Core.CustomDataFiles = false;
            Core.CustomDataPath = "";
        }
    }

    /// <summary>Starts the program and enters the editor with the main menu's Editor button.</summary>
    static void ToEditor()
    {
        TestGame.Start();
        if (DataCopy.Active != null)
        {
            // After the main menu's settings have restored the stored data folder.
            Core.CustomDataFiles = true;
            Core.CustomDataPath = DataCopy.Active;
        }
        Game.Run("click EditorButton");
        // "wait 2" gives the scene time to load before the active scene's name is checked.
        Game.Run("wait 2");
        Assert.Equal("Editor", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Confirms that the game really reads from the copy.
        if (DataCopy.Active != null) Assert.Equal(DataCopy.Active, Core.DataPath);
    }

    static void LoadMap(string map)
    {
        // Picks the map in MapList, loads it, and waits 3 for the load to finish.
        Game.Run("dropdown MapList " + map);
        Game.Run("click LoadMapButton");
        Game.Run("wait 3");
    }

    /// <summary>A left click at a world point, through the editor camera.</summary>
    static void ClickWorld(float x, float y)
    {
        // World point to screen pixels through the current main camera, so the click lands on that
        // point wherever the camera has moved or zoomed. InvariantCulture keeps decimal points in
        // the command under any culture.
        Vector3 s = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
        Game.Run(string.Format(CultureInfo.InvariantCulture, "mouseclick left {0} {1}", s.x, s.y));
    }

    static List<Entity> Entities() { return Object.FindObjectsOfType<Entity>().ToList(); }

    /// <summary>
    /// Single throws unless exactly one entity lies within 0.01 of the point, so a duplicate on the
    /// same spot also fails.
    /// </summary>
    static Entity At(float x, float y) { return Entities().Single(e => Vector2.Distance(e.transform.position, new Vector2(x, y)) < 0.01f); }

    static List<ObjectBoxEditor> Rows() { return Object.FindObjectsOfType<ObjectBoxEditor>().ToList(); }

    /// <summary>
    /// The cast throws if the selection is of another type than T.
    /// </summary>
    static T Selected<T>() { return (T)Object.FindObjectOfType<ObjectHolder>().SelectedObject; }

    /// <summary>What each editor lists: its database's templates (EditorScene.EditorClasses order).</summary>
    static IList Database(int editor)
    {
        DatabaseCollection d = DatabaseCollection.Main;
        // There are 22 lists, in the order of EditorScene.EditorClasses, so index i matches
        // EditorClasses[i]; for example, 1 is the hull templates. They are built on every call, so
        // after a restart the lists come from the new databases.
        IList[] lists =
        {
            d.itemTemplates.GetFullList(), d.hullTemplates.templates, d.shipTemplates.Templates, d.mshipTemplates.Templates,
            d.peopleTemplates.Templates, d.decorTemplates.Templates, d.bgBase.Templates, d.SBmoduleTemplates.templates,
            d.baseTemplates.templates, d.mbBase.Templates, d.ioeBase.Templates, d.gateBase.Templates, d.infoTemplates.Templates,
            d.goalBase.Templates, d.qtBase.Templates, d.eventBase.Templates, d.cpBase.Templates, d.techBase.Templates,
            d.seqBase.Templates, d.treeBase.Trees, d.advBase.Adventures, d.stBase.Templates,
        };
        return lists[editor];
    }

    // ---------------------------------------------------------------- 1. map editor

    [Fact]
    public void MapEditorPlacesTheChosenTemplateSelectsAndDeletes()
    {
        ToEditor();
        Assert.Contains("Haven", Core.Main.GetAllMaps());
        LoadMap("Frontier");
        int n = Entities().Count;
        // The map file has one line per entity, so the loaded count must equal its line count.
        Assert.Equal(File.ReadAllLines(Core.DataPath + "/Main/Frontier.map").Length, n);

        // Place picks the asteroid template, and a plain click puts one at the point.
        Game.Run("click Place DE_Asteroid");
        Assert.Equal("DE_Asteroid", SelectionPanel.Main.SelectedTemplate.ToString());
        ClickWorld(10, -10);
        Assert.IsType<Decoration>(At(10, -10));
        // A shift click toward (60, -30) places more: with the first asteroid the total rises by
        // 12, so the shift click added eleven.
        Game.Run("press leftShift");
        ClickWorld(60, -30);
        Game.Run("release leftShift");
        Assert.Equal(n + 12, Entities().Count);

        // Clicking an existing entity selects it instead of placing another, so the count stays at
        // n + 12.
        ClickWorld(10, -10);
        Assert.Same(At(10, -10), MapEditor.Main.SelectedEntity);
        Assert.Equal(n + 12, Entities().Count);
        // Delete removes only the selected asteroid.
        Game.Run("key delete");
        Assert.Equal(n + 11, Entities().Count);
        Assert.DoesNotContain(Entities(), e => Vector2.Distance(e.transform.position, new Vector2(10, -10)) < 0.01f);
        Assert.Empty(Runtime.Exceptions);
    }

    [Fact]
    public void TheSelectedEntityMovesByItsMoveHandleAndTurnsByItsRotateHandle()
    {
        ToEditor();
        LoadMap("Frontier");
        Game.Run("click Place DE_Asteroid");
        ClickWorld(10, -10);
        ClickWorld(10, -10);
        Entity asteroid = MapEditor.Main.SelectedEntity;
        // Orthographic world units per screen pixel: the view is 2 * orthographicSize high across
        // Screen.height pixels. With a size of 10 and the stub's 1080, 108 pixels move 2 units.
        float unitsPerPixel = 2 * Camera.main.orthographicSize / Screen.height;
        // The move follows the drag in world units: 108 pixels right gives +x, and 54 pixels down
        // gives -y.
        Game.Run("drag MoveHandle 108 -54");
        Assert.Equal(10 + 108 * unitsPerPixel, asteroid.transform.position.x, 0.001);
        Assert.Equal(-10 - 54 * unitsPerPixel, asteroid.transform.position.y, 0.001);

        // Dragging across the handle's right axis turns by the pixels dragged across it.
        float heading = asteroid.transform.eulerAngles.z;
        // Expected heading: 30 pixels scaled by the cosine of the current heading, then wrapped
        // into 0 to 360. From 0 degrees it becomes 30, and from 60 degrees it becomes 75.
        Game.Run("drag RotateHandle 0 30");
        Assert.Equal((heading + 30 * Mathf.Cos(heading * Mathf.Deg2Rad) + 360) % 360, asteroid.transform.eulerAngles.z, 0.01);
        Assert.Empty(Runtime.Exceptions);
    }

    [Fact]
    public void AMapSavedInTheEditorKeepsItsSpotIDAndStillGreetsTheNewPlayer()
    {
        using (var data = new DataCopy())
        {
            ToEditor();
            LoadMap("Haven");
            // Saved and then loaded again, the build spot must keep its ID BuildSpot.
            Game.Run("click SaveMapButton");
            LoadMap("Haven");
            Assert.Equal("BuildSpot", Object.FindObjectOfType<SpaceBaseSpot>().ID);

            // Back at the menu, Settings points custom data at the copy through the browse
            // command, before a new game is started from the menu on that data.
            Game.Run("click BackToMenuButton");
            Game.Run("wait 1");
            Game.Run("click SettingsButton");
            Game.Run("click CustomDataBrowse");
            Game.Run("browse " + data.Root);
            Game.Run("click SettingsBack");
            string printed = TestGame.Printed(() => { TestGame.FromMenu(); Game.Seconds(1); });
            Assert.Contains("Haven control: welcome, pilot.", printed);
        }
    }

    [Fact]
    public void EditorCameraMovesByKeysScrollAndRightDragAndLayersLimitPicking()
    {
        ToEditor();
        Camera cam = Camera.main;
        // Holding W for 10 must move the camera up past y = 5.
        Game.Run("key w 10");
        Assert.True(cam.transform.position.y > 5);
        float size = cam.orthographicSize;
        // Scrolling at the screen centre must enlarge orthographicSize, which widens the view.
        Game.Run("mouse 960 540");
        Game.Run("press <Mouse>/scroll/y");
        Game.Run("release <Mouse>/scroll/y");
        Assert.True(cam.orthographicSize > size);

        // Right drag: the map follows the mouse, 108 pixels to the right.
        Game.Run("mouse 960 540");
        Game.Run("press <Mouse>/rightButton");
        // Units per pixel are measured after the zoom above. Moving the mouse 108 pixels right
        // must move the camera 108 * unitsPerPixel to the left.
        float x = cam.transform.position.x;
        float unitsPerPixel = 2 * cam.orthographicSize / Screen.height;
        Game.Run("mouse 1068 540");
        Game.Run("mouse 1068 540");
        Game.Run("release <Mouse>/rightButton");
        Assert.Equal(x - 108 * unitsPerPixel, cam.transform.position.x, 0.001);

        // With the decorations' layer off, a click on an asteroid places a new one instead of picking it.
        Game.Run("click Place DE_Asteroid");
        Vector3 p = cam.transform.position;
        ClickWorld(p.x, p.y);
        Assert.IsType<Decoration>(At(p.x, p.y));
        // With layer 8 off, the mask has bit 1 << 8 (256) clear. The click then selects nothing
        // and places a second asteroid at the camera's centre.
        Game.Run("toggle Layer8 off");
        Assert.Equal(0, EditRenderMode.Main.GetCurrentMask() & (1 << 8));
        ClickWorld(p.x, p.y);
        Assert.Null(MapEditor.Main.SelectedEntity);
        Assert.Equal(2, Entities().Count(e => Vector2.Distance(e.transform.position, p) < 0.01f));
        Game.Run("toggle Layer8 on");
        ClickWorld(p.x, p.y);
        Assert.NotNull(MapEditor.Main.SelectedEntity);
        Assert.Empty(Runtime.Exceptions);
    }

    [Fact]
    public void SavingTheRenamedMapWritesItsFilesAndLoadingItGivesTheSameEntities()
    {
        using (var data = new DataCopy())
        {
            ToEditor();
            LoadMap("Frontier");
            Game.Run("click Place DE_Asteroid");
            ClickWorld(-20, -20);
            Game.Run("type MapNameField Reach");
            Game.Run("type MapInfoName Far Reach");
            Game.Run("type MapInfoDescription A quiet sector");
            Game.Run("type MapInfoOnUnload Intro");
            // Typing in MapNameField renames the current map in Core at once, before any save.
            Assert.Equal("Reach", Core.Main.MapName);
            Game.Run("click SaveMapButton");

            // The save writes Main/Reach.map with one line per entity, and a Reach folder with one
            // .entity_inst file per entity.
            string map = Path.Combine(data.Root, "Main", "Reach");
            Assert.Equal(Entities().Count, File.ReadAllLines(map + ".map").Length);
            Assert.Equal(Entities().Count, Directory.GetFiles(map, "*.entity_inst").Length);
            // The map info is stored as JSON that JsonUtility reads back into a MapInfo.
            MapInfo info = JsonUtility.FromJson<MapInfo>(File.ReadAllText(map + ".map_info"));
            Assert.Equal("Far Reach", info.Name);
            Assert.Equal("Intro", info.OnUnload);
            Assert.Equal("A quiet sector", info.Description);

            // Decorations take a new UniqueName when they start (Entity.Start); kind, template and place stay.
            Func<Entity, string> key = e => e.GetType().Name + " " + e.ID + " " + e.transform.position;
            // The keys are sorted and compared as lists, so a missing, extra or moved entity fails
            // while the load order does not matter.
            var before = Entities().Select(key).OrderBy(s => s).ToList();
            LoadMap("Reach");
            Assert.Equal(before, Entities().Select(key).OrderBy(s => s).ToList());
            Assert.Equal("Far Reach", Object.FindObjectOfType<MapInfoPanel>().Name.text);
            Assert.Empty(Runtime.Exceptions);
        }
    }

    // ---------------------------------------------------------------- 2. test play

    [Fact]
    public void TestPlayFliesTheChosenPilotAndSwitchingBackReturnsToEditing()
    {
        ToEditor();
        LoadMap("Haven");
        Runtime.Exceptions.Clear(); // what Haven's OnInitialize sequence does is the sequences' job
        Game.Run("click Place MSH_Pirate");
        ClickWorld(40, -40);
        PersonToPlayChooser chooser = PersonToPlayChooser.Main;
        // The chooser must list one person for each ship that carries passengers.
        Assert.Equal(Object.FindObjectsOfType<Ship>().Count(sh => sh.Passengers.Passengers.Count > 0), chooser.people.Count);
        // The pilot that came with the map flies; loading in edit mode gave no ship an AI.
        Ship pilotShip = (Ship)Core.Main.Entities["TraderVega"];
        Person pilot = pilotShip.Passengers.Passengers[0];
        // In edit mode no ship has an AI controller.
        Assert.Empty(Object.FindObjectsOfType<ArtificialController>());
        Game.Run("dropdown PilotChooser " + pilot.Name);
        Assert.Same(pilot, chooser.PlayerPilot);
        float y = pilotShip.transform.position.y;

        // Switching starts play: unpaused, out of edit mode, with the player flying the chosen
        // pilot, an AI on the placed pirate, none on the pilot's own ship, and no editor UI.
        Game.Run("click SwitchModeButton");
        Assert.False(Core.Main.Paused);
        Assert.False(Core.Main.IsInEditMode);
        Assert.Same(pilot, PlayerController.Main.person);
        Assert.NotNull(At(40, -40).GetComponent<ArtificialController>());
        Assert.Null(pilotShip.GetComponent<ArtificialController>());
        Assert.Null(GameObject.Find("EditorUI"));
        // Holding W for 30 must move the pilot's ship more than 5 units up.
        Game.Run("key w 30");
        Assert.True(pilotShip.transform.position.y > y + 5);

        // Switching back pauses the game, clears the player's person, and brings back the editor
        // UI and its camera.
        Game.Run("click SwitchModeButton");
        Assert.True(Core.Main.Paused);
        Assert.True(Core.Main.IsInEditMode);
        Assert.Null(PlayerController.Main.person);
        Assert.NotNull(GameObject.Find("EditorUI"));
        Assert.Equal("EditorCamera", Camera.main.name);
        Assert.Empty(Runtime.Exceptions);
    }

    // ---------------------------------------------------------------- 3. template editors

    [Fact]
    public void EachTemplateEditorOpensAloneAndListsItsDatabase()
    {
        ToEditor();
        for (int i = 0; i < EditorScene.EditorClasses.Length; i++)
        {
            Game.Run("click Open" + EditorScene.EditorClasses[i].Name);
            // Single requires that only this editor is open, so opening one must close the one
            // before it.
            BaseEditor editor = Object.FindObjectsOfType<BaseEditor>().Single();
            Assert.IsType(EditorScene.EditorClasses[i], editor);
            // Reference equality means the rows must point at the very template objects in the
            // database; SetEquals ignores order.
            var listed = new HashSet<object>(Rows().Select(r => r.TargetObject), ReferenceEqualityComparer.Instance);
            Assert.True(listed.SetEquals(Database(i).Cast<object>()), EditorScene.EditorClasses[i].Name);

            // Selecting a template fills the ParameterList: a row per public field.
            object first = Database(i)[0];
            Game.Run("click " + Rows().First(r => r.TargetObject == first).name);
            ParameterList list = Object.FindObjectOfType<ParameterList>();
            // The count check applies only when the list's type is exactly ParameterList, not a
            // subclass: one row per public field of the template's class.
            if (list.GetType() == typeof(ParameterList)) Assert.Equal(first.GetType().GetFields().Length, list.Fields.Count);
        }
        Game.Run("click CloseEditor");
        Assert.Empty(Object.FindObjectsOfType<BaseEditor>());
        Assert.Empty(Runtime.Exceptions);
    }

    [Fact]
    public void DeleteRemovesTheSelectedTemplateInEveryEditor()
    {
        ToEditor();
        for (int i = 0; i < EditorScene.EditorClasses.Length; i++)
        {
            Game.Run("click Open" + EditorScene.EditorClasses[i].Name);
            // The first template of each database is deleted; afterwards neither the database nor
            // the rows may hold it.
            object target = Database(i)[0];
            Game.Run("click " + Rows().First(r => r.TargetObject == target).name);
            Game.Run("click DeleteTemplate");
            Assert.DoesNotContain(target, Database(i).Cast<object>());
            Assert.DoesNotContain(Rows(), r => r.TargetObject == target);
        }
        Assert.Empty(Runtime.Exceptions);
    }

    [Fact]
    public void ParameterListEditsFieldsByKindAndTheListFollows()
    {
        ToEditor();
        Game.Run("click OpenHullTemplateEditor");
        Game.Run("click Template Scout");
        HullTemplate hull = Selected<HullTemplate>();
        // Typed text goes into the field's type: the int 12, the float 2.5, and the ID, whose row
        // in the list becomes Template Scout2.
        Game.Run("type ParamSpace 12");
        Game.Run("type ParamArmor 2.5");
        Game.Run("type ParamID Scout2");
        Assert.Equal(12, hull.Space);
        Assert.Equal(2.5f, hull.Armor);
        Assert.NotNull(Game.Find("Template Scout2"));

        // Enum list with + and -: a new slot, set to Weapon, then removed.
        int slots = hull.Slots.Count;
        // Add appends an element at index slots, which is selected and set to Weapon; Remove then
        // brings the count back.
        Game.Run("click ParamSlotsAdd");
        Assert.Equal(slots + 1, hull.Slots.Count);
        Game.Run("click ParamSlotsElement" + slots);
        Game.Run("dropdown ParamSlotsChoice Weapon");
        Assert.Equal(EquipmentType.Weapon, hull.Slots[slots]);
        Game.Run("click ParamSlotsRemove");
        Assert.Equal(slots, hull.Slots.Count);
        // A new condition is appended, and its last element is selected and given its text.
        Game.Run("click ParamConditionsAdd");
        Game.Run("click ParamConditionsElement" + (hull.Conditions.Count - 1));
        Game.Run("type ParamConditionsText tech:Plasma");
        Assert.Equal("tech:Plasma", hull.Conditions.Last());
        // Copying the edited Scout2 gives a second template with that ID.
        Game.Run("click CopyTemplate");
        Assert.Equal(2, DatabaseCollection.Main.hullTemplates.templates.Count(h => h.ID == "Scout2"));

        // Bool, and an enum whose change makes the item editor swap the template's class.
        Game.Run("click OpenItemEditor");
        Game.Run("click Template Food");
        // Turning off Stackable sets the field to false on Food's template.
        Game.Run("toggle ParamStackable off");
        Assert.False(Selected<ItemTemplate>().Stackable);
        // Changing ItemType to Equipment must replace Food's template in the database with an
        // EngineTemplate.
        Game.Run("dropdown ParamItemType Equipment");
        Assert.IsType<EngineTemplate>(DatabaseCollection.Main.itemTemplates.GetFullList().Cast<ItemTemplate>().Single(t => t.ID == "Food"));
        // NewTemplate must leave one more row than the number of item templates counted before it.
        int items = DatabaseCollection.Main.itemTemplates.GetFullList().Count;
        Game.Run("click NewTemplate");
        Assert.Equal(items + 1, Rows().Count);

        // Links to other templates: the hull, and the equipment in the hull's slots.
        Game.Run("click OpenShipTemplateEditor");
        Game.Run("click Template Rookie");
        ShipTemplate ship = Selected<ShipTemplate>();
        // The hull is picked by ID from a dropdown; choosing IT_E_W_PlasmaLance for slot 1 must
        // give ship.Equiped[1] the ID PlasmaLance.
        Game.Run("dropdown ParamHull Corvette");
        Assert.Equal("Corvette", ship.Hull.ID);
        Game.Run("dropdown ParamEquipedSlot1 IT_E_W_PlasmaLance");
        Assert.Equal("PlasmaLance", ship.Equiped[1].ID);
        Assert.Empty(Runtime.Exceptions);
    }

    [Fact]
    public void ACopiedWeaponIsAWeaponWithTheSameStats()
    {
        ToEditor();
        Game.Run("click OpenItemEditor");
        Game.Run("click Template Autocannon");
        WeaponTemplate gun = Selected<WeaponTemplate>();
        // The copy becomes the selection: a new object, still a WeaponTemplate, with the same
        // MaxDamageMean.
        Game.Run("click CopyTemplate");
        Assert.NotSame(gun, Selected<ItemTemplate>());
        Assert.Equal(gun.MaxDamageMean, Assert.IsType<WeaponTemplate>(Selected<ItemTemplate>()).MaxDamageMean);
    }

    [Fact]
    public void TreeAdventureAndSequenceViewsEditTheirTemplates()
    {
        ToEditor();
        Game.Run("click OpenDecisionTreeEditor");
        Game.Run("click Template Chat");
        DecisionTreeNodeView view = Object.FindObjectOfType<DecisionTreeNodeView>();
        // The view must open on the first node of the Chat tree.
        DecisionNode root = DatabaseCollection.Main.treeBase.GetNodeFromID("Chat").Nodes[0];
        Assert.Same(root, view.currentNode);
        int n = root.options.Count;
        // AddOption adds the option at index n; its description is typed, and its next-node toggle
        // creates a NextNode that the Next button then opens.
        Game.Run("click AddOption");
        Assert.Equal(n + 1, root.options.Count);
        Game.Run("type Option" + n + "Description Goodbye");
        Game.Run("toggle Option" + n + "SendsNextNode on");
        Assert.Equal("Goodbye", root.options[n].Description);
        Assert.NotNull(root.options[n].NextNode);
        Game.Run("click Option" + n + "Next");
        Assert.Same(root.options[n].NextNode, view.currentNode);

        Game.Run("click OpenAdventureEditor");
        Game.Run("click Template Wreck");
        // The test takes Wreck to be the first adventure in advBase.Adventures.
        Adventure adv = DatabaseCollection.Main.advBase.Adventures[0];
        int locations = adv.Locations.Count;
        Game.Run("click AddLocation");
        Game.Run("click Location" + locations);
        Game.Run("type LocationID Hold");
        Assert.Equal("Hold", adv.Locations[locations].ID);

        Game.Run("click OpenSequenceEditor");
        Game.Run("click Template Intro");
        // The script typed in the sequence view must be stored on the Intro sequence as it was
        // typed.
        Game.Run("type SequenceScript Print(\"hi\")");
        Assert.Equal("Print(\"hi\")", DatabaseCollection.Main.seqBase.GetByID("Intro").Scr);
        Assert.Empty(Runtime.Exceptions);
    }

    // ---------------------------------------------------------------- 4. module load and save

    [Fact]
    public void ATemplateChangedAndSavedIsThereAfterARestart()
    {
        using (var data = new DataCopy())
        {
            ToEditor();
            // The template counts of all 22 lists before saving, compared after the restart.
            int[] counts = Enumerable.Range(0, 22).Select(i => Database(i).Count).ToArray();
            Game.Run("click OpenHullTemplateEditor");
            Game.Run("click Template Scout");
            Game.Run("type ParamArmor 7.5");
            // Deleting Main.sts_module before saving means 22 Main.* files can only be counted
            // afterwards if the save writes that one too.
            File.Delete(Path.Combine(data.Root, "Main.sts_module"));
            Game.Run("click SaveModuleButton");
            Assert.Equal(22, Directory.GetFiles(data.Root, "Main.*").Length);
            // Each line of the hull module is a path starting with /Hulls/H_.
            Assert.All(File.ReadAllLines(Path.Combine(data.Root, "Main.hull_module")), l => Assert.StartsWith("/Hulls/H_", l));

            // ToEditor again restarts the program, so the databases are read back from the copy's
            // files.
            ToEditor();
            Assert.Equal(7.5f, DatabaseCollection.Main.hullTemplates.templates.Single(h => h.ID == "Scout").Armor);
            Assert.Equal(counts, Enumerable.Range(0, 22).Select(i => Database(i).Count).ToArray());
            Assert.Empty(Runtime.Exceptions);
        }
    }

    [Fact]
    public void AShipWhoseHullWasDeletedSavesAndAnOptionCutFromItsNextNodeStaysCut()
    {
        using (var data = new DataCopy())
        {
            ToEditor();
            Game.Run("click OpenHullTemplateEditor");
            Game.Run("click Template Scout");
            Game.Run("click DeleteTemplate");
            Game.Run("click OpenDecisionTreeEditor");
            Game.Run("click Template Chat");
            // Option 0 of Chat's first node no longer sends a next node.
            Game.Run("toggle Option0SendsNextNode off");
            Game.Run("click SaveModuleButton");

            ToEditor(); // SH_Rookie's hull is gone: it loads with none
            // Saving again with the hull-less ship must not throw. After another restart the ship
            // count is the same, so the ship was saved rather than dropped.
            int ships = DatabaseCollection.Main.shipTemplates.Templates.Count;
            Game.Run("click SaveModuleButton");
            Assert.Empty(Runtime.Exceptions);
            ToEditor();
            Assert.Equal(ships, DatabaseCollection.Main.shipTemplates.Templates.Count);
            // The cut option must still have no next node after the save and restart.
            Assert.Null(DatabaseCollection.Main.treeBase.GetNodeFromID("Chat").Nodes[0].options[0].NextNode);
        }
    }

    // ---------------------------------------------------------------- 5. back to the menu

    [Fact]
    public void BackToMenuLoadsTheMainMenu()
    {
        ToEditor();
        Game.Run("click BackToMenuButton");
        Game.Run("wait 1");
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // The main menu's Editor button must be found again.
        Assert.NotNull(Game.Find("EditorButton"));
    }
}
