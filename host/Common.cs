using System.Collections.Generic;
using UnityEngine;

/// <summary>Scene parts that several scenes hold alike.</summary>
public static class Common
{
    /// <summary>The DatabaseCollection with its 22 template databases and the GraphicsDatabase.</summary>
    public static DatabaseCollection Databases(bool loadOnStart = true)
    {
        GameObject go = Ui.Obj("DatabaseCollection");
        DatabaseCollection db = go.AddComponent<DatabaseCollection>();
        db.LoadOnStart = loadOnStart;
        db.itemTemplates = go.AddComponent<ItemTemplateBase>();
        db.shipTemplates = go.AddComponent<ShipTemplateBase>();
        db.hullTemplates = go.AddComponent<HullTemplateBase>();
        db.decorTemplates = go.AddComponent<DecorationTemplateBase>();
        db.SBmoduleTemplates = go.AddComponent<SpaceBaseModuleTemplateBase>();
        db.baseTemplates = go.AddComponent<SpaceBaseBase>();
        db.infoTemplates = go.AddComponent<InfoPieceBase>();
        db.peopleTemplates = go.AddComponent<PeopleTemplateBase>();
        db.mshipTemplates = go.AddComponent<MannedShipBase>();
        db.treeBase = go.AddComponent<PremadeDecisionTreeBase>();
        db.goalBase = go.AddComponent<LongGoalBase>();
        db.seqBase = go.AddComponent<SequenceDatabase>();
        db.bgBase = go.AddComponent<BackgroundTemplateBase>();
        db.qtBase = go.AddComponent<QuestTemplateBase>();
        db.cpBase = go.AddComponent<ConstructionProjectBase>();
        db.mbBase = go.AddComponent<MobBaseBase>();
        db.ioeBase = go.AddComponent<IOETemplateBase>();
        db.gateBase = go.AddComponent<GateTemplateBase>();
        db.eventBase = go.AddComponent<EventTemplateBase>();
        db.techBase = go.AddComponent<TechBase>();
        db.advBase = go.AddComponent<AdventureBase>();
        db.stBase = go.AddComponent<StringCollectionBase>();
        db.graphics = Graphics();
        return db;
    }

    /// <summary>The GraphicsDatabase: a blank placeholder sprite as graphicObjects[0] and the sprite prefab it copies per image.</summary>
    public static GraphicsDatabase Graphics()
    {
        GraphicsDatabase g = Ui.Add<GraphicsDatabase>("GraphicsDatabase");
        GameObject blank = Runtime.MakePrefab(new GameObject("Blank"));
        blank.AddComponent<SpriteRenderer>().sprite = Ui.Blank;
        GameObject connector = Runtime.MakePrefab(new GameObject("Connector"));
        connector.AddComponent<SpriteRenderer>().sprite = Ui.Blank;
        g.graphicObjects = new List<GameObject> { blank, connector };
        GameObject gr = Runtime.MakePrefab(new GameObject("GRPrefab"));
        gr.AddComponent<MeshFilter>();
        gr.AddComponent<MeshRenderer>();
        gr.AddComponent<CSSprite>();
        g.GRPrefab = gr;
        return g;
    }

    /// <summary>The boss health bars that mob bases register with when they start, and their bar prefab.</summary>
    public static BossHealthBarController BossHealthBars(Transform parent, Vector3 localPos)
    {
        BossHealthBarController bosses = Ui.Area("BossHealthBars", parent, new Vector2(600, 60), localPos).AddComponent<BossHealthBarController>();
        bosses.Threshold = 100;
        GameObject bar = Ui.UiObj("BossHealthBar", null);
        Ui.Rt(bar).sizeDelta = new Vector2(600, 40);
        MobBaseHealthBar health = bar.AddComponent<MobBaseHealthBar>();
        health.MobName = Ui.Text("BossName", bar.transform);
        GameObject scroll = Ui.Area("BossHealth", bar.transform, new Vector2(600, 16), new Vector3(0, -20, 0));
        scroll.AddComponent<UnityEngine.UI.Image>();
        health.Bar = scroll.AddComponent<UnityEngine.UI.Scrollbar>();
        bosses.HealthBarPrefab = Runtime.MakePrefab(bar);
        return bosses;
    }

    /// <summary>
    /// What a map's entities and stations look up while they play: the entity and projectile
    /// factories, game time (one game day per minute of play), economy, research, events and
    /// their timers, the shop fillers, the map markers, and the sound database and pool.
    /// </summary>
    public static void Managers(AudioListener listener, int sfxPoolSize)
    {
        Prefabs.EntityFactory();
        Prefabs.ProjectileFactory();
        Ui.Add<GlobalTime>("GlobalTime").TModifier = 1f / 60f;
        Ui.Add<Economics>("Economics");
        Ui.Add<TechProgress>("TechProgress");
        Ui.Add<EventManager>("EventManager");
        Ui.Add<EventFactory>("EventFactory");
        Ui.Add<TimerLauncher>("TimerLauncher");
        Ui.Add<EquipmentShopFiller>("EquipmentShopFiller");
        Ui.Add<ResourceShopFiller>("ResourceShopFiller");
        Ui.Add<HullShopFiller>("HullShopFiller");
        Ui.Add<UIMap>("UIMap");
        Ui.Add<AudioDatabase>("AudioDatabase");
        SFXPool pool = Ui.Add<SFXPool>("SFXPool");
        pool.listener = listener;
        for (int i = 0; i < sfxPoolSize; i++)
        {
            SFXSound sound = Ui.Add<SFXSound>("SFX" + i, pool.transform);
            sound.source = sound.gameObject.AddComponent<AudioSource>();
            sound.source.playOnAwake = false;
            pool.Collection.Add(sound);
        }
    }

    /// <summary>InterfaceCore on the in-game canvas, with the interact label, the health bar prefab and its button and dialogue sounds.</summary>
    public static InterfaceCore InterfaceCore(Canvas hud, GameObject interactableLabel)
    {
        InterfaceCore ic = Ui.Add<InterfaceCore>("InterfaceCore");
        ic.InGameUICanvas = hud;
        ic.HealthShowerPrefab = Prefabs.HealthShower();
        ic.InteractableLabel = interactableLabel;
        AudioSource Sound(string name)
        {
            AudioSource a = Ui.Add<AudioSource>(name, ic.transform);
            a.playOnAwake = false;
            return a;
        }
        ic.Button1 = Sound("Button1Sound");
        ic.Button2 = Sound("Button2Sound");
        ic.Button3 = Sound("Button3Sound");
        ic.DialogOpen = Sound("DialogOpenSound");
        ic.CommChoiceMade = Sound("CommChoiceMadeSound");
        return ic;
    }
}
