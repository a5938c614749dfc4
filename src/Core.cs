/*
 * Central registry and map persistence for the game scene. Entities register through
 * AddEntityToBase into Entities and, depending on their type, also into Base or Ships, all keyed
 * by unique name. The query helpers read those dictionaries or the 2D physics world. A map is
 * saved as a folder of entity files plus a .map list of lines and a .map_info JSON file. Loading
 * clears the scene, hands each listed line to EntityFactory in coroutine batches, then
 * FinalizeLoading starts AI pilots, moves the player to a gate and launches the map's sequences.
 */
using InControl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleFileBrowser;
using MoonSharp.Interpreter;
using VISUALHYPE;

[MoonSharpUserData]
public class Core : MonoBehaviour
{
    /// <summary>
    /// Every registered entity by unique name. Base and Ships hold the same objects again by type,
    /// and AddEntityToBase and DeregisterEntity keep all three in step.
    /// </summary>
    public Dictionary<string, Entity> Entities = new Dictionary<string, Entity>();
    public Dictionary<string, Ship> Ships = new Dictionary<string, Ship>();
    public Dictionary<string, Person> People = new Dictionary<string, Person>();
    // key - unique station name
    public Dictionary<string, SpaceBase> Base = new Dictionary<string, SpaceBase>();
    public List<ItemCrate> Crates = new List<ItemCrate>();
    public static float FOW = 0.3f;
    public static float MouseSensitivity = 1f;
    public static string dataMobile;
    public GameObject ExplosionPrefab;
    public LayerMask EvadeLayers;

    public string MapName = "Test";
    public MapInfo CurrentMapInfo = new MapInfo();

    /// <summary>
    /// Starts true, so the game stays paused until something sets Paused to false.
    /// </summary>
    private bool _Paused = true;
    public bool IsInEditMode = true;
    public static float MusicVolume;
    public static float SoundVolume;

    /// <summary>
    /// When set, DataPath returns CustomDataPath instead of the platform folder.
    /// </summary>
    public static bool CustomDataFiles = false;
    public static string CustomDataPath = "";
    /// <summary>
    /// Save slot number; TransitionToMap reads maps from SlotPath followed by this number.
    /// </summary>
    public static int ChosenSlot = 0;

    private static Core _Main;
    /// <summary>
    /// Found on first access and cached; returns null if the scene has no Core.
    /// </summary>
    public static Core Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindObjectOfType<Core>();
            }

            return _Main;
        }
    }

    public static string SlotPath
    {
        get
        {
            return Application.persistentDataPath + "/Slots/";
        }
    }
    
    /// <summary>
    /// Order of choice: the custom path, then persistentDataPath on Android, otherwise
    /// streamingAssetsPath. Callers append paths beginning with "/".
    /// </summary>
    public static string DataPath
    {
        get
        {
            if (CustomDataFiles)
            {
                return CustomDataPath;
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                return Application.persistentDataPath;
            }

            return Application.streamingAssetsPath;
        }
    }

    public void StartGame()
    {
        
    }

    public List<ItemCrate> GetCratesInRadius(Vector3 pos, float radius)
    {
        List<ItemCrate> cs = new List<ItemCrate>();
        List<Collider2D> cls = new List<Collider2D>();
        cls.AddRange(Physics2D.OverlapCircleAll(pos, radius));

        foreach (Collider2D c in cls)
        {
            // Only colliders tagged "Crate" count, and their ItemCrate component is added as
            // found, so a tagged collider without one adds null.
            if (c.tag == "Crate")
            {
                cs.Add(c.GetComponent<ItemCrate>());
            }
        }

        return cs;
    }

    public bool Paused
    {
        get
        {
            return _Paused;
        }

        set
        {
            _Paused = value;
        }
    }

    public List<Ship> GetShipsWithTag(string Tag)
    {
        List<Ship> ships = new List<Ship>();
        foreach (KeyValuePair<string, Ship> kvp in Ships)
        {
            if (kvp.Value.CheckTag(Tag))
            {
                ships.Add(kvp.Value);
            }
        }

        return ships;
    }

    /// <summary>
    /// Despite the name, this returns ships whose first passenger has the tag; ships with no
    /// passengers are skipped.
    /// </summary>
    public List<Ship> GetPeopleWithTag(string Tag)
    {
        List<Ship> ships = new List<Ship>();
        foreach (KeyValuePair<string, Ship> kvp in Ships)
        {
            if (kvp.Value.Passengers.Passengers.Count > 0)
            {
                if (kvp.Value.Passengers.Passengers[0].CheckTag(Tag))
                {
                    ships.Add(kvp.Value);
                }
            }
        }

        return ships;
    }

    /// <summary>
    /// Returns up to n other bases within 10000 units of bs, kept as the n nearest; bs itself is
    /// excluded. Example with n=2 and bases met at distances 5, 9, 3: the list fills to [5, 9],
    /// then 3 replaces the farthest, 9, giving [5, 3].
    /// </summary>
    public List<SpaceBase> GetClosestBases(SpaceBase bs, int n = 3)
    {
        List<SpaceBase> closest = new List<SpaceBase>();
        // This value never changes, so it is a fixed cutoff rather than a running minimum.
        float minDistance = 10000f;

        foreach (SpaceBase station in Base.Values)
        {
            if (station != bs && Vector3.Distance(bs.transform.position, station.transform.position) < minDistance)
            {

                if (closest.Count < n)
                {
                    closest.Add(station);
                }
                else
                {
                    // Once the list is full, the farthest kept base is swapped out for a nearer
                    // newcomer. The result is the n nearest, unsorted.
                    float maxD = 0f;
                    int maxI = 0;
                    for (int i = 0; i < n; i++)
                    {
                        if (Vector3.Distance(bs.transform.position, closest[i].transform.position) > maxD)
                        {
                            maxI = i;
                            maxD = Vector3.Distance(bs.transform.position, closest[i].transform.position);
                        }
                    }
                    if (Vector3.Distance(bs.transform.position, station.transform.position) < maxD)
                    {
                        closest.RemoveAt(maxI);
                        closest.Add(station);
                    }
                }
            }
        }

        return closest;
    }

    /// <summary>
    /// Same selection around a point, with no base excluded.
    /// </summary>
    public List<SpaceBase> GetClosestBases(Vector3 pos, int n = 3)
    {
        List<SpaceBase> closest = new List<SpaceBase>();
        float minDistance = 10000f;

        foreach (SpaceBase station in Base.Values)
        {
            if (Vector3.Distance(pos, station.transform.position) < minDistance)
            {

                if (closest.Count < n)
                {
                    closest.Add(station);
                }
                else
                {
                    float maxD = 0f;
                    int maxI = 0;
                    for (int i = 0; i < n; i++)
                    {
                        if (Vector3.Distance(pos, closest[i].transform.position) > maxD)
                        {
                            maxI = i;
                            maxD = Vector3.Distance(pos, closest[i].transform.position);
                        }
                    }
                    if (Vector3.Distance(pos, station.transform.position) < maxD)
                    {
                        closest.RemoveAt(maxI);
                        closest.Add(station);
                    }
                }
            }
        }

        return closest;
    }

    public void AddEntityToBase(Entity ent)
    {
        // Dictionary.Add throws on a name that is already present, so unique names must stay
        // unique while their entities are registered.
        Entities.Add(ent.UniqueName, ent);
        if (ent is SpaceBase)
            Base.Add(ent.UniqueName, (ent as SpaceBase));
        if (ent is Ship)
            Ships.Add(ent.UniqueName, (ent as Ship));
    }

    public void DeregisterEntity(Entity ent)
    {
        // Remove has no effect for a name that is not present.
        Entities.Remove(ent.UniqueName);
        if (ent is SpaceBase)
            Base.Remove(ent.UniqueName);
        if (ent is Ship)
            Ships.Remove(ent.UniqueName);
    }

    public void CreateExplosion(Vector2 pos, float scale, CSSprite target)
    {
        GameObject g;
        // With a target, the explosion copies the target's position, rotation and scale. Without
        // one, it uses pos, the prefab's rotation and the prefab's scale multiplied by scale.
        if (target != null)
        {
            g = Instantiate(ExplosionPrefab, target.transform.position, target.transform.rotation);
            g.transform.localScale = target.transform.localScale;
        }
        else
        {
            g = Instantiate(ExplosionPrefab, pos, ExplosionPrefab.transform.rotation);
            g.transform.localScale = g.transform.localScale * scale;;
        }
        

        // Target may be null here; Initialize runs only after Target is set.
        g.GetComponent<CSSpriteExplosion>().Target = target;
        g.GetComponent<CSSpriteExplosion>().Initialize();
    }

    public void SaveAll()
    {
        List<string> data = new List<string>();

        // Example: module M and map Test give DataPath + "/M/Test" for the folder, with Test.map
        // and Test.map_info beside it.
        string Folder = "/" + DatabaseCollection.Main.CurrentModule + "/" + MapName;

        if(System.IO.Directory.Exists(Core.DataPath + Folder))
        {
            // Deleting the old folder recursively first keeps files of entities that no longer
            // exist from lingering.
            System.IO.Directory.Delete(Core.DataPath + Folder, true);
            
        }

        System.IO.Directory.CreateDirectory(Core.DataPath + Folder);

        foreach (Entity e in Entities.Values)
        {
            // Each entity writes its file and returns the line recorded in the .map list.
            data.Add(e.SaveToFile(Folder + "/"));
        }

        System.IO.File.WriteAllLines(Core.DataPath + Folder + ".map", data.ToArray());
        System.IO.File.WriteAllText(Core.DataPath + Folder + ".map_info", JsonUtility.ToJson(CurrentMapInfo, true));
    }

    /// <summary>
    /// Writes the map to any folder, such as a save slot. Unlike SaveAll, it skips the player's
    /// host entity, which ClearExceptPlayer keeps when maps are loaded.
    /// </summary>
    public void SaveTo(string path)
    {
        List<string> data = new List<string>();

        string Folder = path + "/" + MapName;

        if (System.IO.Directory.Exists(Folder))
        {
            System.IO.Directory.Delete(Folder, true);

        }

        System.IO.Directory.CreateDirectory(Folder);

        foreach (Entity e in Entities.Values)
        {
            // PlayerController.Main.person is dereferenced here without a null check.
            if (e == PlayerController.Main.person.Container.HostEntity)
            {
                continue;
            }

            data.Add(e.SaveToFile("", Folder + "/"));
        }

        System.IO.File.WriteAllLines(Folder + ".map", data.ToArray());
        System.IO.File.WriteAllText(Folder + ".map_info", JsonUtility.ToJson(CurrentMapInfo, true));
    }

    /// <summary>
    /// Coroutine that pauses the game, clears everything except the player, then loads the entities
    /// listed in the .map file. It yields for 0.03 seconds after every 100 entities so the loading
    /// bar can update; for example, 250 entities cause two waits, after 100 and after 200.
    /// </summary>
    public IEnumerator LoadFromCorr(string folder, string Destination)
    {
        Main.Paused = true;

        // The list is read before clearing, so a missing .map file throws while the current scene
        // is still in place.
        string[] names = System.IO.File.ReadAllLines(folder + ".map");
        ClearExceptPlayer();

        int num = 0;
        LoadingBar.Main.Show("Loading entities", $"{num}/{names.Length}");

        foreach (string f in names)
        {
            EntityFactory.Main.LoadFromFile(f, folder + "/");

            num++;

            if (num % 100 == 0)
            {
                yield return new WaitForSeconds(0.03f);
                LoadingBar.Main.Show("Loading entities", $"{num}/{names.Length}");
            }
        }

        LoadingBar.Main.Show("Finalizing ", $"{num}/{names.Length}");

        yield return new WaitForSeconds(0.01f);

        FinalizeLoading(Destination);

        LoadingBar.Main.Hide();
    }

    /// <summary>
    /// Reads .map_info if present, then loads the slot copy of the map. If the slot has no folder
    /// for this map, it falls back to LoadAll from the module data and keeps the player.
    /// </summary>
    public void LoadFrom(string path, string Destination)
    {
        string Folder = path + "/" + MapName;
        if (System.IO.File.Exists(Folder + ".map_info"))
        {
            // FromJsonOverwrite updates the existing CurrentMapInfo, so fields missing from the
            // file keep their current values.
            JsonUtility.FromJsonOverwrite(System.IO.File.ReadAllText(Folder + ".map_info"), CurrentMapInfo);
        }

        if (System.IO.Directory.Exists(Folder))
        {
            StartCoroutine(LoadFromCorr(Folder, Destination));
        }
        else
        {
            Debug.Log("Map not found at " + path);
            StartCoroutine(LoadAll(true, Destination));
        }
    }

    /// <summary>
    /// Gives every non-player ship pilot an AI controller (not in edit mode, where ships stay inert
    /// until test play starts), places the player at the destination
    /// gate, then runs map scripts.
    /// </summary>
    public void FinalizeLoading(string Destination)
    {
        // A pilot is the first passenger of any ship in the scene.
        List<Person> pilots = new List<Person>();
        foreach (Ship s in FindObjectsOfType<Ship>())
        {
            if (s.Passengers.Passengers.Count > 0)
            {
                Person pilot = s.Passengers.Passengers[0];
                pilots.Add(pilot);
            }
        }
        foreach (Person p in pilots)
        {
            // The player's own pilot is skipped, and in edit mode no AI is attached at all.
            if (p != PlayerController.Main.person && !IsInEditMode)
            {
                if (p.Container.HostEntity is Ship)
                {
                    // The controller is added only if missing, so reloading does not stack
                    // controllers on one ship.
                    if (p.Container.HostEntity.GetComponent<ArtificialController>() == null)
                        p.Container.HostEntity.gameObject.AddComponent<ArtificialController>();

                    p.Container.HostEntity.gameObject.GetComponent<ArtificialController>().Activate();
                }
            }
        }

        // An empty destination leaves the player where it is and skips ending the gate transition.
        if (Destination != "")
        {
            for (int i = 0; i < GateEntity.Gates.Count; i++)
            {
                if (GateEntity.Gates[i].ID == Destination)
                {
                    Debug.Log($"Found gate {Destination}");
                    Gate.Main.transform.position = GateEntity.Gates[i].transform.position;
                    // The player's entity is placed 0.01 units above the gate along y.
                    PlayerController.Main.person.Container.HostEntity.transform.position = GateEntity.Gates[i].transform.position + Vector3.up * 0.01f;
                    break;
                }
            }


            // This runs even when no gate matched the destination ID.
            Gate.Main.TerminateTransition();
        }
        LoadingBar.Main.Hide();


        //run map initialization script (in play only: the editor leaves the map uninitialized)
        if (!CurrentMapInfo.Initialized && !IsInEditMode)
        {
            // The initialization sequence runs once per map. Initialized becomes true whether or
            // not a sequence exists, and SaveAll writes it into .map_info.
            if (DatabaseCollection.Main.seqBase.GetByID(CurrentMapInfo.OnInitialize) != null)
            {
                Sequence s = new Sequence(DatabaseCollection.Main.seqBase.GetByID(CurrentMapInfo.OnInitialize), null, null);
                if (s != null)
                {
                    s.Launch();
                }
            }

            CurrentMapInfo.Initialized = true;
        }

        // The OnLoad sequence runs on every load, in edit mode as well.
        if (DatabaseCollection.Main.seqBase.GetByID(CurrentMapInfo.OnLoad) != null)
        {
            Sequence s = new Sequence(DatabaseCollection.Main.seqBase.GetByID(CurrentMapInfo.OnLoad), null, null);
            if (s != null)
            {
                s.Launch();
            }
        }
    }

    /// <summary>
    /// Example: map Test in slot 2 loads from persistentDataPath + "/Slots/2/Test".
    /// </summary>
    public void TransitionToMap(string MapToGo, string Destination = "")
    {
        Main.MapName = MapToGo;
        Main.LoadFrom(SlotPath + ChosenSlot.ToString(), Destination);
    }
    
    public void ClearExceptPlayer()
    {
        Entity[] ts = System.Linq.Enumerable.ToArray(Entities.Values);

        for (int i = 0; i < Entities.Count; i++)
        {
            if (PlayerController.Main.person != null)
            {
                if (ts[i] == PlayerController.Main.person.Container.HostEntity)
                {
                    continue;
                }
            }
          
            if (ts[i] != null)
            {
                // Destroy is deferred to the end of the frame, so cleared entities still exist
                // while loading starts in the same frame.
                Destroy(ts[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Destroys at once, so the old entities have left the registry before a map loaded next
    /// registers its own, which may bear the same unique names.
    /// </summary>
    public void ClearAll()
    {
        Entity[] ts = System.Linq.Enumerable.ToArray(Entities.Values);
        for (int i = 0; i < ts.Length; i++)
        {
            if (ts[i] != null)
            {
                DestroyImmediate(ts[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Lists the maps in the current module folder by their .map files; for example,
    /// ".../M/Test.map" becomes "Test".
    /// </summary>
    public List<string> GetAllMaps()
    {
        string path = Core.DataPath + "/" + DatabaseCollection.Main.CurrentModule + "/";
        string[] folders = System.IO.Directory.GetFiles(path, "*.map");

        List<string> rel = new List<string>();

        foreach (string fol in folders)
        {
            rel.Add(fol.Replace(path, "").Replace(".map", ""));
        }

        return rel;
    }

    /// <summary>
    /// Loads a map from the module data under DataPath, where LeavePlayer chooses ClearExceptPlayer
    /// over ClearAll. If the map folder is missing, nothing is cleared or loaded, but the person
    /// chooser list is still refreshed.
    /// </summary>
    public IEnumerator LoadAll(bool LeavePlayer=false, string Destination = "")
    {
        string[] names;
        string Folder = "/" + DatabaseCollection.Main.CurrentModule + "/" + MapName;

        Main.Paused = true;

        if (System.IO.Directory.Exists(Core.DataPath + Folder))
        {
            names = System.IO.File.ReadAllLines(Core.DataPath + Folder + ".map");
            if (LeavePlayer)
            {
                ClearExceptPlayer();
            }
            else
            {
                ClearAll();
            }
            

            int num = 0;
            
            LoadingBar.Main.Show("Loading entities", $"{num}/{names.Length}");

            foreach (string f in names)
            {
                EntityFactory.Main.LoadFromFile(f, "def");

                num++;

                if (num % 100 == 0)
                {
                    yield return new WaitForSeconds(0.03f);
                    LoadingBar.Main.Show("Loading entities", $"{num}/{names.Length}");
                }
            }

            // Map info is read after the entities but before FinalizeLoading, which uses its
            // Initialized flag and sequence IDs.
            if (System.IO.File.Exists(Core.DataPath + Folder + ".map_info"))
            {
                JsonUtility.FromJsonOverwrite(System.IO.File.ReadAllText(Core.DataPath + Folder + ".map_info"), CurrentMapInfo);
            }
            if(MapInfoPanel.Main != null)
            {
                MapInfoPanel.Main.Load();
            }
            
            LoadingBar.Main.Show("Finalizing ", $"{num}/{names.Length}");

            yield return new WaitForSeconds(0.01f);

            FinalizeLoading(Destination);

            LoadingBar.Main.Hide();
        }

        if(PersonToPlayChooser.Main != null)
        {
            PersonToPlayChooser.Main.UpdateList();
        }
        
    }

    /// <summary>
    /// Returns the nearest SpaceBaseSpot that is not Taken, within 1000000 units, or null if there
    /// is none.
    /// </summary>
    public SpaceBaseSpot FindClosestBaseSpot(Vector2 pos)
    {
        SpaceBaseSpot best = null;
        float min_d = 1000000;
        foreach (KeyValuePair<string, Entity> e in Entities)
        {
            if (e.Value is SpaceBaseSpot && !(e.Value as SpaceBaseSpot).Taken && Vector3.Distance(e.Value.transform.position, pos) < min_d)
            {
                min_d = Vector3.Distance(e.Value.transform.position, pos);
                best = e.Value as SpaceBaseSpot;
            }
        }

        return best;
    }

    /// <summary>
    /// Returns the nearest registered station within 1000000 units, or null if there are no bases.
    /// </summary>
    public SpaceBase FindClosestStation(Vector3 pos)
    {
        SpaceBase best = null;
        float min_d = 1000000;
        foreach (KeyValuePair<string, SpaceBase> e in Base)
        {
            if (Vector3.Distance(e.Value.transform.position, pos) < min_d)
            {
                min_d = Vector3.Distance(e.Value.transform.position, pos);
                best = e.Value;
            }
        }

        return best;
    }

    public void DailyRefreshRequest()
    {
        foreach (KeyValuePair<string, SpaceBase> e in Base)
        {
            // Each refresh is delayed by a random 0.1 to 3 seconds, which spreads the refreshes
            // over time instead of running them all in one frame.
            TimerLauncher.Main.LaunchTimer(e.Value.Refresh, Random.Range(0.1f, 3f));
        }
    }

    /// <summary>
    /// An entity with several colliders in range is added once per collider, so the result can hold
    /// the same entity more than once.
    /// </summary>
    public List<Entity> GetEntitiesInRadius(Vector2 pos, float radius)
    {
        List<Entity> entities = new List<Entity>();
        Collider2D[] colliders = Physics2D.OverlapCircleAll(pos, radius);
        foreach (Collider2D c in colliders)
        {
            // A collider with an Entity on itself is added once, by the first check.
            if (c.GetComponent<Entity>() != null)
            {
                entities.Add(c.GetComponent<Entity>());
            }
            else if (c.GetComponentInParent<Entity>() != null)
            {
                entities.Add(c.GetComponentInParent<Entity>());
            }
        }

        return entities;
    }

    public List<Person> GetPeopleInRadius(Vector2 pos, float radius)
    {
        List<Person> people = new List<Person>();
        Collider2D[] colliders = Physics2D.OverlapCircleAll(pos, radius);
        foreach (Collider2D c in colliders)
        {
            // Only colliders that carry a Ship count, and only their first passenger is taken.
            if (c.GetComponent<Ship>() != null)
            {
                Ship sh = c.GetComponent<Ship>();

                if (sh.Passengers.Passengers.Count > 0)
                {
                    people.Add(sh.Passengers.Passengers[0]);
                }
            }
        }

        return people;
    }

    /// <summary>
    /// Conditions are "kind:value" strings. Only "tech" is checked; other kinds are ignored and
    /// count as met, and an empty list returns true. For example, ["tech:X"] is true only if
    /// TechProgress reports X.
    /// </summary>
    public bool CheckGlobalConditions(List<string> conditions)
    {
        bool done = true;

        foreach (string c in conditions)
        {
            string[] parts = c.Split(":");

            if(parts[0] == "tech")
            {
                done = done && TechProgress.Main.CheckTech(parts[1]);
            }
        }

        return done;
    }

    public Quest AddQuest(string ID)
    {
        // Builds the quest from the template found by ID and calls OnQuestTaken before returning
        // it.
        Quest quest = new Quest(DatabaseCollection.Main.qtBase.GetByID(ID));
        quest.OnQuestTaken();

        return quest;
    }
}
