/*
 * Spawns game entities from prefabs, either from database templates or from saved JSON text.
 * Template creation goes through CreateFromTemplate. It picks a builder by the template's runtime
 * type, instantiates the matching prefab at a position with a Z-axis rotation, then passes the
 * template to that component's FillFromTemplate. File loading goes through LoadFromFile. It reads
 * the JSON once only to learn thisType, then passes the whole text to the per-type FromFile
 * method, whose component parses it again in its own LoadFromFile. The prefab fields must be
 * assigned on the scene instance that Main finds.
 */
using UnityEngine;
using System.IO;

public class EntityFactory : MonoBehaviour
{
    public GameObject EntityPrefab;
    public GameObject ShipPrefab;
    public GameObject DecorPrefab;
    public GameObject BasePrefab;
    public GameObject ItemCratePrefab;
    public GameObject BGPrefab;
    public GameObject MBPrefab;
    public GameObject IOEPrefab;
    public GameObject SpaceBaseSpotPrefab;
    public GameObject SpaceGatePrefab;
    public GameObject AuroraPrefab;

    /// <summary>
    /// Cached instance behind Main; found lazily on first access.
    /// </summary>
    protected static EntityFactory _Main;
    /// <summary>
    /// Returns null when no EntityFactory is in the scene. Because Unity's null check is true for a
    /// destroyed object, a destroyed instance is looked up again on the next access.
    /// </summary>
    public static EntityFactory Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindObjectOfType<EntityFactory>();
            }
            return _Main;
        }
    }

    /// <summary>
    /// Spawns the crate at pos using the prefab's own rotation, then asks the source container to
    /// move quantity of the item into the crate's Items container. How a short stack is handled is
    /// left to GiveItem.
    /// </summary>
    public void CreateItemCrate(Container cont , Item it , Vector3 pos,int quantity=1)
    {
        GameObject tempObj = Instantiate(ItemCratePrefab, pos,ItemCratePrefab.transform.rotation);
        cont.GiveItem(tempObj.GetComponent<ItemCrate>().Items, it, quantity);
    }

    /// <summary>
    /// Checks run top to bottom and the first match wins, so a template matching two types goes to
    /// the earlier branch. A null or unrecognised template returns null, since `is` is false for
    /// null. Spot and aurora templates use only pos, and gates ignore rot.
    /// </summary>
    public GameObject CreateFromTemplate(EntityTemplate entity, Vector2 pos, float rot = 0)
    {
        if (entity is ShipTemplate)
        {
            return CreateShipFromTemplate(entity as ShipTemplate, pos, rot);
        }
        if (entity is DecorationTemplate)
        {
            return CreateDecorationFromTemplate(entity as DecorationTemplate, pos, rot);
        }
        if (entity is SpaceBaseTemplate)
        {
            return CreateBaseFromTemplate(entity as SpaceBaseTemplate, pos,rot);
        }
        if (entity is MannedShipTemplate)
        {
            return CreateMannedShipFromTemplate(entity as MannedShipTemplate, pos, rot);
        }
        if (entity is BackgroundTemplate)
        {
            return CreateBGFromTemplate(entity as BackgroundTemplate, pos, rot);
        }
        if (entity is MobBaseTemplate)
        {
            return CreateMobBaseFromTemplate(entity as MobBaseTemplate, pos, rot);
        }
        if(entity is InteractOnlyEntityTemplate)
        {
            return CreateIOEFromTemplate(entity as InteractOnlyEntityTemplate, pos, rot);
        }
        if(entity is SpaceBaseSpotTemplate)
        {
            return CreateSpaceBaseSpot(pos);
        }
        if(entity is GateTemplate)
        {
            return CreateSpaceGateFromTemplate(entity as GateTemplate, pos);
        }
        if(entity is AuroraRoadTemplate)
        {
            return CreateAuroraRoad(pos);
        }
        return null;
    }
    /// <summary>
    /// Resolves the ID through FindFromID. A null template falls through CreateFromTemplate and
    /// yields null.
    /// </summary>
    public GameObject GetFromString(string s, Vector2 pos, float rot = 0)
    {
        return CreateFromTemplate(FindFromID(s),pos,rot);
    }
    public GameObject CreateMobBaseFromTemplate(MobBaseTemplate template, Vector2 pos , float rot = 0)
    {
        GameObject MBGO = GameObject.Instantiate(MBPrefab, pos, Quaternion.Euler(0, 0, rot));
        MBGO.GetComponent<MobBase>().FillFromTemplate(template);
        return MBGO;
    }

    public GameObject CreateIOEFromTemplate(InteractOnlyEntityTemplate template, Vector2 pos , float rot = 0)
    {
        GameObject IOEGO = GameObject.Instantiate(IOEPrefab, pos, Quaternion.Euler(0, 0, rot));
        IOEGO.GetComponent<InteractOnlyEntity>().FillFromTemplate(template);
        return IOEGO;
    }
    /// <summary>
    /// Producer is set after FillFromTemplate, so it overrides anything the template filled in. It
    /// defaults to "none".
    /// </summary>
    public GameObject CreateShipFromTemplate(ShipTemplate template, Vector2 pos, float rot = 0, string prod = "none")
    {
        GameObject shipGO = GameObject.Instantiate(ShipPrefab, pos, Quaternion.Euler(0, 0, rot));
        Ship ship = shipGO.GetComponent<Ship>();
        ship.FillFromTemplate(template);
        ship.Producer = prod;
        return shipGO;
    }
    public GameObject CreateDecorationFromTemplate(DecorationTemplate dec, Vector2 pos, float rot = 0)
    {
        GameObject decorGO = GameObject.Instantiate(DecorPrefab, pos, Quaternion.Euler(0, 0, rot));
        Decoration decor = decorGO.GetComponent<Decoration>();
        decor.FillFromTemplate(dec);
        return decorGO;
    }
    public GameObject CreateBGFromTemplate(BackgroundTemplate dec, Vector2 pos, float rot = 0)
    {
        GameObject BGGO = GameObject.Instantiate(BGPrefab, pos, Quaternion.Euler(0, 0, rot));
        BackgroundObject BGObj = BGGO.GetComponent<BackgroundObject>();
        BGObj.FillFromTemplate(dec);
        return BGGO;
    }
    public GameObject CreateBaseFromTemplate(SpaceBaseTemplate template, Vector2 pos, float rot = 0)
    {
        GameObject SBGO = GameObject.Instantiate(BasePrefab, pos, Quaternion.Euler(0, 0, rot));
        SpaceBase SB = SBGO.GetComponent<SpaceBase>();
        SB.FillFromTemplate(template);
        return SBGO;
    }
    /// <summary>
    /// The ship is built through CreateShipFromTemplate, and a new Person is made from
    /// template.person.
    /// </summary>
    public GameObject CreateMannedShipFromTemplate(MannedShipTemplate template, Vector2 pos, float rot = 0, string prod = "none", bool block_ai = false)
    {
        Ship ship = CreateShipFromTemplate(template.ship, pos, rot,prod).GetComponent<Ship>();
        Person person = new Person(template.person);
        // The person goes into the passenger list and is given the container as a back-reference,
        // so both sides point at each other.
        ship.Passengers.Passengers.Add(person);
        person.Container = ship.Passengers;
        
        // An AI controller driving this person is attached only outside edit mode, so ships placed
        // in the editor stay inert.
        if (!Core.Main.IsInEditMode)
        {
            ship.gameObject.AddComponent<ArtificialController>().person = person;
        }
        return ship.gameObject;
    }
    public GameObject CreateSpaceGateFromTemplate(GateTemplate template, Vector2 pos , float rot = 0)
    {
        GameObject GateGO = GameObject.Instantiate(SpaceGatePrefab, pos, Quaternion.Euler(0, 0, rot));
        GateEntity GE = GateGO.GetComponent<GateEntity>();
        GE.FillFromTemplate(template);
        return GateGO;
    }
    /// <summary>
    /// Always spawned with zero rotation; only the position is taken.
    /// </summary>
    public GameObject CreateAuroraRoad(Vector2 pos)
    {
        return GameObject.Instantiate(AuroraPrefab, pos, Quaternion.Euler(0, 0, 0));
    }
    /// <summary>
    /// Always spawned with zero rotation; only the position is taken.
    /// </summary>
    public GameObject CreateSpaceBaseSpot(Vector2 pos)
    {
        return GameObject.Instantiate(SpaceBaseSpotPrefab, pos, Quaternion.Euler(0, 0, 0));
    }
    /// <summary>
    /// Instantiated at the prefab's default pose. info is the JSON text handed over by
    /// LoadFromFile, and the component's LoadFromFile restores its state, including position, from
    /// it.
    /// </summary>
    public Ship ShipFromFile(string info, string DataPath = "def")
    {
        GameObject shipGO = Instantiate(ShipPrefab);
        Ship ship = shipGO.GetComponent<Ship>();
        ship.LoadFromFile(info,DataPath);
        return ship;
    }
    public Decoration DecorFromFile(string info, string DataPath = "def")
    {
        GameObject decGO = Instantiate(DecorPrefab);
        Decoration Decor = decGO.GetComponent<Decoration>();
        Decor.LoadFromFile(info, DataPath);
        return Decor;
    }
    public BackgroundObject BGFromFile(string info, string DataPath = "def")
    {
        GameObject BGgGO = Instantiate(BGPrefab);
        BackgroundObject BG = BGgGO.GetComponent<BackgroundObject>();
        BG.LoadFromFile(info, DataPath);
        return BG;
    }
    /// <summary>
    /// Unlike its siblings, DataPath has no default here, so callers must pass one.
    /// </summary>
    public SpaceBase SBFromFile(string info, string DataPath)
    {
        GameObject sbgo = Instantiate(BasePrefab);
        SpaceBase SB = sbgo.GetComponent<SpaceBase>();
        SB.LoadFromFile(info, DataPath);
        return SB;
    }
    public MobBase MBFromFile(string info , string DataPath = "def") {
        GameObject mbgo = Instantiate(MBPrefab);
        MobBase MB = mbgo.GetComponent<MobBase>();
        MB.LoadFromFile(info, DataPath);
        return MB;
    }
    public InteractOnlyEntity IOEFromFile(string info, string DataPath = "def") {
        GameObject IOEgo = Instantiate(IOEPrefab);
        InteractOnlyEntity IOB = IOEgo.GetComponent<InteractOnlyEntity>();
        IOB.LoadFromFile(info, DataPath);
        return IOB;
    }
    public SpaceBaseSpot SpaceBaseSpotFromFile(string info, string DataPath = "def") {
        GameObject SBSgo = Instantiate(SpaceBaseSpotPrefab);
        SpaceBaseSpot SBS = SBSgo.GetComponent<SpaceBaseSpot>();
        SBS.LoadFromFile(info, DataPath);
        return SBS;
    }
    public AuroraRoad AuroraRoadFromFile(string info, string DataPath = "def")
    {
        GameObject ARgo = Instantiate(AuroraPrefab);
        AuroraRoad AR = ARgo.GetComponent<AuroraRoad>();
        AR.LoadFromFile(info, DataPath);
        return AR;
    }
    /// <summary>
    /// Follows the same load pattern as the other FromFile methods.
    /// </summary>
    public GateEntity GateFromFile(string info, string DataPath = "def")
    {
        GameObject GEgo = Instantiate(SpaceGatePrefab);
        GateEntity GE = GEgo.GetComponent<GateEntity>();
        GE.LoadFromFile(info, DataPath);
        // For an active prefab, Unity already ran Awake during Instantiate, before any data was
        // loaded. This repeats that setup on the loaded state.
        GE.Awake();
        return GE;
    }
    /// <summary>
    /// Looks the template up by ID in the entity template database.
    /// </summary>
    public EntityTemplate FindFromID(string ID, string DataPath = "def")
    {
        return DatabaseCollection.Main.EntityTemplateFromID(ID);
    }
    /// <summary>
    /// Returns null, after logging, when the file is missing or the type is not handled below.
    /// </summary>
    public Entity LoadFromFile(string Filename, string DataPath = "def")
    {
        // "def" is a marker for the default data folder.
        if (DataPath == "def")
        {
            DataPath = Core.DataPath;
        }
        // Path parts are joined by plain concatenation, so DataPath must end with a separator,
        // e.g. "Saves/" + "ship1.json".
        if (!File.Exists(DataPath + Filename))
        {
            Debug.Log("File not found, not loading entity from: " + DataPath + Filename);
            return null;
        }
        string s = File.ReadAllText(DataPath + Filename);
        // Only thisType is read at this point; JsonUtility ignores the other fields in the text.
        EntityStringRepresentation temp = JsonUtility.FromJson<EntityStringRepresentation>(s);
        // Each branch receives the file's text, not its name, plus the resolved DataPath.
        switch(temp.thisType)
        {
            case EntityType.Decoration:
                return DecorFromFile(s, DataPath);
            case EntityType.Ship:
                return ShipFromFile(s,DataPath);
            case EntityType.Background:
                return BGFromFile(s,DataPath);
            case EntityType.Station:
                return SBFromFile(s,DataPath);
            case EntityType.MobBase:
                return MBFromFile(s,DataPath);
            case EntityType.InteractOnlyEntity:
                return IOEFromFile(s, DataPath);
            case EntityType.SpaceBaseSpot:
                return SpaceBaseSpotFromFile(s, DataPath);
            case EntityType.SpaceGate:
                return GateFromFile(s, DataPath);
            case EntityType.AuroraRoad:
                return AuroraRoadFromFile(s, DataPath);
        }
        return null;
    }
}
/// <summary>
/// Smallest common shape of a saved entity. Subclasses add their own fields and set thisType, which
/// LoadFromFile uses to choose the loader.
/// </summary>
public class EntityStringRepresentation
{
    public EntityType thisType;
}
