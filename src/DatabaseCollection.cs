/*
 * Holds one reference to each template database in the scene and moves all of them to and from
 * disk as a set. Saving asks each listed database for the paths of the files its templates wrote,
 * relative to Core.DataPath, and stores each list as its own index file: CurrentModule plus a
 * fixed extension, under Core.DataPath. Reading opens the same files in the same order and hands
 * each list to that database's LoadDB, which rebuilds its templates. Entity lookups walk the
 * entity databases in one fixed order, so the first match wins. Other code reaches the instance
 * through the static Main accessor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Linq;

public class DatabaseCollection : MonoBehaviour
{
    public ItemTemplateBase itemTemplates;
    public ShipTemplateBase shipTemplates;
    public HullTemplateBase hullTemplates;
    public DecorationTemplateBase decorTemplates;
    public GraphicsDatabase graphics;
    public SpaceBaseModuleTemplateBase SBmoduleTemplates;
    public SpaceBaseBase baseTemplates;
    public InfoPieceBase infoTemplates;
    public PeopleTemplateBase peopleTemplates;
    public MannedShipBase mshipTemplates;

    public PremadeDecisionTreeBase treeBase;
    public LongGoalBase goalBase;
    public SequenceDatabase seqBase;
    public BackgroundTemplateBase bgBase;
    public QuestTemplateBase qtBase;
    public ConstructionProjectBase cpBase;
    public MobBaseBase mbBase;
    public IOETemplateBase ioeBase;
    public GateTemplateBase gateBase;
    public EventTemplateBase eventBase;
    public TechBase techBase;
    public AdventureBase advBase;
    public StringCollectionBase stBase;

    /// <summary>
    /// When true, Start reads every index file for CurrentModule, so all of them must exist at
    /// scene start or Start throws partway through the load.
    /// </summary>
    public bool LoadOnStart = true;

    /// <summary>
    /// Prefix of every index file name; with the default "Main", the item list goes to
    /// Core.DataPath + "/Main.item_module". Changing it before a save or load switches which set of
    /// index files is used.
    /// </summary>
    public string CurrentModule = "Main";
    protected static DatabaseCollection _Main;
    /// <summary>
    /// Lazily located instance: the first access searches the scene with FindObjectOfType and
    /// caches the result. While none is found, every access searches again and returns null; if
    /// several exist, whichever one FindObjectOfType returns is kept.
    /// </summary>
    public static DatabaseCollection Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindObjectOfType<DatabaseCollection>();
            }

            return _Main;
        }
    }

    /// <summary>
    /// Builds a new flat list from the ship, decoration, space base, manned ship, background, mob
    /// base, interact-only and gate databases, in that order. It then appends one newly built
    /// SpaceBaseSpotTemplate and one AuroraRoadTemplate, which are fresh objects on every call and
    /// so never reference-equal across calls.
    /// </summary>
    public List<EntityTemplate> GetEntityTemplates()
    {
        List<EntityTemplate> templates = new List<EntityTemplate>();
        foreach (var shipTemplate in shipTemplates.GetAll())
        {
            templates.Add(shipTemplate as ShipTemplate);
        }
        foreach (var decorTemplate in decorTemplates.GetAll())
        {
            templates.Add(decorTemplate as DecorationTemplate);
        }
        foreach (var spbaseTemplate in baseTemplates.GetAll())
        {
            templates.Add(spbaseTemplate as SpaceBaseTemplate);
        }
        foreach (var mshipTemplate in mshipTemplates.GetAll())
        {
            templates.Add(mshipTemplate as MannedShipTemplate);
        }
        foreach (var bgTemplate in bgBase.GetAll())
        {
            templates.Add(bgTemplate as BackgroundTemplate);
        }
        foreach (var mbTemplate in mbBase.GetAll())
        {
            templates.Add(mbTemplate as MobBaseTemplate);
        }
        foreach (var ioeTemplate in ioeBase.GetAll())
        {
            templates.Add(ioeTemplate as InteractOnlyEntityTemplate);
        }
        foreach (var gateTemplate in gateBase.GetAll())
        {
            templates.Add(gateTemplate as GateTemplate);
        }

        // These two come from no database, so EntityTemplateFromID cannot find them by name.
        templates.Add(new SpaceBaseSpotTemplate());
        templates.Add(new AuroraRoadTemplate());

        return templates;
    }

    /// <summary>
    /// Returns the first template whose ToString (for a manned ship, also its ID) equals the given
    /// ID, searching in the same order as GetEntityTemplates; null when nothing matches.
    /// </summary>
    public EntityTemplate EntityTemplateFromID(string s)
    {
        // A name present in two databases resolves to the earlier one, such as a ship template
        // over a decoration with the same ToString.
        foreach (var shipTemplate in shipTemplates.GetAll())
        {
            if (shipTemplate.ToString() == s)
            {
                return shipTemplate as EntityTemplate;
            }
        }
        foreach (var decorTemplate in decorTemplates.GetAll())
        {
            if (decorTemplate.ToString() == s)
            {
                return decorTemplate as EntityTemplate;
            }
        }
        foreach (var spbaseTemplate in baseTemplates.GetAll())
        {
            if (spbaseTemplate.ToString() == s)
            {
                return spbaseTemplate as EntityTemplate;
            }
        }
        foreach (var mshipTemplate in mshipTemplates.GetAll())
        {
            // Manned ships also match by their bare ID, as scripts name them (CreateEntity("Trader", ...)).
            if (mshipTemplate.ToString() == s || (mshipTemplate as MannedShipTemplate).ID == s)
            {
                return mshipTemplate as EntityTemplate;
            }
        }
        foreach (var bgTemplate in bgBase.GetAll())
        {
            if (bgTemplate.ToString() == s)
            {
                return bgTemplate as EntityTemplate;
            }
        }
        foreach (var mbTemplate in mbBase.GetAll())
        {
            if (mbTemplate.ToString() == s)
            {
                return mbTemplate as EntityTemplate;
            }
        }
        foreach (var ioeTemplate in ioeBase.GetAll())
        {
            if (ioeTemplate.ToString() == s)
            {
                return ioeTemplate as EntityTemplate;
            }
        }
        foreach (var gateTemplate in gateBase.GetAll())
        {
            if (gateTemplate.ToString() == s)
            {
                return gateTemplate as EntityTemplate;
            }
        }
        // Also reached for the two extra templates that GetEntityTemplates appends, since they are
        // not searched here.
        return null;
    }

    /// <summary>
    /// Filters by runtime class name instead of by ID: a template is kept when its type's full name
    /// contains s as a case-sensitive substring, and only the ship and decoration databases are
    /// scanned. For example, s = "Decoration" keeps each DecorationTemplate and any subclass whose
    /// name contains that word. An empty s keeps both lists whole, and a null s makes
    /// string.Contains throw.
    /// </summary>
    public List<EntityTemplate> GetEntityTemplates(string s)
    {
        List<EntityTemplate> templates = new List<EntityTemplate>();
        foreach (var shipTemplate in shipTemplates.GetAll())
        {
            if (shipTemplate.GetType().ToString().Contains(s))
            {
                templates.Add(shipTemplate as ShipTemplate);
            }
        }
        foreach (var decorTemplate in decorTemplates.GetAll())
        {
            if (decorTemplate.GetType().ToString().Contains(s))
            {
                templates.Add(decorTemplate as DecorationTemplate);
            }
        }
        return templates;
    }
    // Start is called before the first frame update
    public void Start()
    {
        // Loading runs in Start, so components that read these databases in their own Awake see
        // the lists as they were before the load.
        if (LoadOnStart)
            ReadAllDBFromDisk();
    }

    /// <summary>
    /// Each database writes its own template files inside SaveDB and returns their paths relative
    /// to Core.DataPath. Only those path lists are written here, one path per line, overwriting any
    /// earlier index file. If a write throws, the index files already written keep the new lists
    /// and the remaining ones keep their old contents.
    /// </summary>
    public void SaveAllDBToDisk()
    {
        var items = itemTemplates.SaveDB();
        // The extension pairs a database with its index file; ReadAllDBFromDisk must use the same
        // extension for the same database, or one database would load another's paths.
        File.WriteAllLines(Core.DataPath + "/"+CurrentModule+".item_module", items);
        var hulls = hullTemplates.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".hull_module", hulls);
        var ships = shipTemplates.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".ship_module", ships);
        var decors = decorTemplates.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".decor_module", decors);
        var SBs = SBmoduleTemplates.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".SBmodules_module", SBs);
        var SP = baseTemplates.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".spacebase_module", SP);
        var inf = infoTemplates.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".info_module", inf);
        var ppl = peopleTemplates.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".people_module", ppl);
        var mship = mshipTemplates.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".mship_module", mship);
        var mtree = treeBase.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".tree_module", mtree);
        var goal = goalBase.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".goal_module", goal);
        var bg = bgBase.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".bg_module", bg);
        var sq = seqBase.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".sq_module", sq);
        var quest = qtBase.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".quest_module", quest);
        var cp = cpBase.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".cp_module", cp);
        var mbb = mbBase.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".mbb_module", mbb);
        var ioe = ioeBase.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".ioe_module", ioe);
        var gate = gateBase.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".gate_module", gate);
        var ev = eventBase.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".ev_module", ev);
        var tech = techBase.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".tech_module", tech);
        var adv = advBase.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".adv_module", adv);
        var sts = stBase.SaveDB();
        File.WriteAllLines(Core.DataPath + "/" + CurrentModule + ".sts_module", sts);
    }

    /// <summary>
    /// Replaces the contents of every database: each LoadDB clears its list first, so templates not
    /// named in the index file are dropped. A missing index file makes File.ReadAllLines throw,
    /// leaving the databases before it reloaded and the rest unchanged. The read order matches the
    /// save order in SaveAllDBToDisk.
    /// </summary>
    public void ReadAllDBFromDisk()
    {
        var items = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".item_module");
        itemTemplates.LoadDB(items.ToList());
        var hulls = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".hull_module");
        hullTemplates.LoadDB(hulls.ToList());
        var ships = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".ship_module");
        shipTemplates.LoadDB(ships.ToList());
        var decors = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".decor_module");
        decorTemplates.LoadDB(decors.ToList());
        var SBs = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".SBmodules_module");
        SBmoduleTemplates.LoadDB(SBs.ToList());
        var SP = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".spacebase_module");
        baseTemplates.LoadDB(SP.ToList());
        var inf = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".info_module");
        infoTemplates.LoadDB(inf.ToList());
        var ppl = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".people_module");
        peopleTemplates.LoadDB(ppl.ToList());
        var mship = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".mship_module");
        mshipTemplates.LoadDB(mship.ToList());
        var mtree = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".tree_module");
        treeBase.LoadDB(mtree.ToList());
        var goal = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".goal_module");
        goalBase.LoadDB(goal.ToList());
        var bg = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".bg_module");
        bgBase.LoadDB(bg.ToList());
        var sq = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".sq_module");
        seqBase.LoadDB(sq.ToList());
        var quest = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".quest_module");
        qtBase.LoadDB(quest.ToList());
        var cp = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".cp_module");
        cpBase.LoadDB(cp.ToList());
        var mbb = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".mbb_module");
        mbBase.LoadDB(mbb.ToList());
        var ioe = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".ioe_module");
        ioeBase.LoadDB(ioe.ToList());
        var gate = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".gate_module");
        gateBase.LoadDB(gate.ToList());
        var ev = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".ev_module");
        eventBase.LoadDB(ev.ToList());
        var tech = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".tech_module");
        techBase.LoadDB(tech.ToList());
        var adv = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".adv_module");
        advBase.LoadDB(adv.ToList());
        var sts = File.ReadAllLines(Core.DataPath + "/" + CurrentModule + ".sts_module");
        stBase.LoadDB(sts.ToList());
        // The selection panel is refreshed only when SelectionPanel.Main is not null, so a load
        // also works in a scene without one.
        if (SelectionPanel.Main != null)
            SelectionPanel.Main.UpdateList();
    }

    public void StashModule(string Path)
    {

    }

    public void LoadModule(string Path)
    {

    }
}
