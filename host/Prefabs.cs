using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's prefab assets, built in code as the project's prefabs would hold them: the
/// EntityFactory with its 11 entity prefabs, the ProjectileFactory with one projectile per
/// WeaponType, the explosion, and the other prefabs that entity code instantiates. Also the
/// project's physics layers (names, numbers, collision matrix) in one place.
/// </summary>
public static class Prefabs
{
    // ---------------- layers ----------------
    // Unity's built-in layers: 0 Default, 1 TransparentFX, 2 Ignore Raycast, 4 Water, 5 UI.
    // The code fixes 8 (Decoration's sprite child), 9 (a station module's graphics child) and
    // 12 (BackgroundObject's sprite child); EditorLayers shows toggles for layers 0-13, so the
    // game's own layers all lie below 14.
    public const int Default = 0;
    public const int UILayer = 5;
    /// <summary>Map markers with no body: space base spots and aurora roads.</summary>
    public const int Markers = 6;
    /// <summary>Decorations (Decoration.cs puts its sprite child on 8): solid obstacles.</summary>
    public const int Decorations = 8;
    /// <summary>Station modules (SpaceBaseModule.Initialize puts the graphics child with its collider on 9); their functionalities are Interactable.</summary>
    public const int Stations = 9;
    /// <summary>Gates, item crates, interact-only entities and mob bases.</summary>
    public const int Interactables = 10;
    public const int Ships = 11;
    /// <summary>Background objects (BackgroundObject.cs puts its sprite child on 12).</summary>
    public const int Background = 12;
    public const int Projectiles = 13;

    public static LayerMask Mask(params int[] layers)
    {
        int m = 0;
        foreach (int l in layers) m |= 1 << l;
        return m;
    }

    /// <summary>PlayerController.Interactables: what the 8-unit cast along the ship's nose finds (station modules and interactable entities).</summary>
    public static LayerMask InteractablesMask { get { return Mask(Stations, Interactables); } }
    /// <summary>Controller.ConsidersColliders: obstacles that Route and TravelMode steer around (all circle colliders; not ships, whose own collider the cast starts in).</summary>
    public static LayerMask ObstaclesMask { get { return Mask(Decorations, Stations, Interactables); } }
    /// <summary>Core.EvadeLayers: what AI pilots keep away from.</summary>
    public static LayerMask EvadeMask { get { return Mask(Decorations, Stations, Interactables, Ships); } }
    /// <summary>What a ray weapon hits (RayProjectile.colliders).</summary>
    public static LayerMask HitMask { get { return Mask(Decorations, Stations, Interactables, Ships); } }
    /// <summary>Every layer the map editor shows and picks (EditRenderMode camera's culling mask, MapEditor.Mask).</summary>
    public static LayerMask EditorMask { get { return Mask(Default, Markers, Decorations, Stations, Interactables, Ships, Background, Projectiles); } }

    /// <summary>The project's layer names (LayerMask.LayerNames) and its 2D collision matrix.</summary>
    public static void Layers()
    {
        string[] n = LayerMask.LayerNames;
        n[Markers] = "Markers";
        n[Decorations] = "Decorations";
        n[Stations] = "Stations";
        n[Interactables] = "Interactables";
        n[Ships] = "Ships";
        n[Background] = "Background";
        n[Projectiles] = "Projectiles";
        for (int i = 0; i < 32; i++)
        {
            // Background objects lie far behind the play plane and markers are editor handles:
            // neither touches anything. Shots do not hit each other.
            Physics2D.IgnoreLayerCollision(Background, i, true);
            Physics2D.IgnoreLayerCollision(Markers, i, true);
        }
        Physics2D.IgnoreLayerCollision(Projectiles, Projectiles, true);
    }

    // ---------------- factories ----------------

    /// <summary>The scene object "EntityFactory" with its 11 prefabs.</summary>
    public static global::EntityFactory EntityFactory()
    {
        Layers();
        GameObject go = new GameObject("EntityFactory");
        global::EntityFactory f = go.AddComponent<global::EntityFactory>();
        f.EntityPrefab = EntityPrefab();
        f.ShipPrefab = ShipPrefab();
        f.DecorPrefab = DecorPrefab();
        f.BasePrefab = BasePrefab();
        f.ItemCratePrefab = ItemCratePrefab();
        f.BGPrefab = BGPrefab();
        f.MBPrefab = MBPrefab();
        f.IOEPrefab = IOEPrefab();
        f.SpaceBaseSpotPrefab = SpaceBaseSpotPrefab();
        f.SpaceGatePrefab = SpaceGatePrefab();
        f.AuroraPrefab = AuroraPrefab();
        return f;
    }

    /// <summary>The scene object "ProjectileFactory" with one projectile prefab per WeaponType.</summary>
    public static global::ProjectileFactory ProjectileFactory()
    {
        Layers();
        GameObject go = new GameObject("ProjectileFactory");
        global::ProjectileFactory f = go.AddComponent<global::ProjectileFactory>();
        GameObject hit = HitEffect();
        f.ProjectilePrefabs = new List<GameObject>
        {
            RayProjectilePrefab(hit),
            ShotPrefab<Projectile>("KineticProjectile", WeaponType.Kinetic, 60f, 0.25f, hit),
            ConeProjectilePrefab(),
            ShotPrefab<Projectile>("ShrapnelProjectile", WeaponType.Shrapnel, 45f, 0.2f, hit),
            ShotPrefab<ClusterProjectile>("ClusterProjectile", WeaponType.Cluster, 30f, 0.4f, hit),
            ShotPrefab<Projectile>("SpecialProjectile", WeaponType.Special, 40f, 0.3f, hit),
        };
        return f;
    }

    // ---------------- entity prefabs ----------------

    public static GameObject EntityPrefab()
    {
        GameObject go = Prefab("Entity", Default);
        go.AddComponent<Entity>();
        go.AddComponent<CircleCollider2D>().radius = 1f;
        return go;
    }

    /// <summary>Ship: a dynamic body (Entity.Update drives its velocity, projectiles read it), a circle collider sized by FillFromTemplate, the engine sound child.</summary>
    public static GameObject ShipPrefab()
    {
        GameObject go = Prefab("Ship", Ships);
        Ship s = go.AddComponent<Ship>();
        s.IsStatic = false;
        s.Friction = 1f;
        s.Scale = 1f;
        go.AddComponent<CircleCollider2D>().radius = 1.4f;
        Body(go, RigidbodyType2D.Dynamic);
        AudioSource engine = Child("EngineSound", go).AddComponent<AudioSource>();
        engine.loop = true;
        engine.volume = 0f;
        s.EngineSound = engine;
        return go;
    }

    /// <summary>Decoration: FillFromTemplate/LoadFromFile add the sprite child with its collider on layer 8.</summary>
    public static GameObject DecorPrefab()
    {
        GameObject go = Prefab("Decor", Decorations);
        go.AddComponent<Decoration>();
        return go;
    }

    /// <summary>Background object: its sprite child (layer 12) is added by FillFromTemplate/LoadFromFile.</summary>
    public static GameObject BGPrefab()
    {
        GameObject go = Prefab("BG", Background);
        go.AddComponent<BackgroundObject>();
        return go;
    }

    /// <summary>Space station: the module prefab the base fills itself with, the construction site prefab, the pulses between modules.</summary>
    public static GameObject BasePrefab()
    {
        GameObject go = Prefab("Base", Stations);
        SpaceBase sb = go.AddComponent<SpaceBase>();
        sb.ModulePrefab = ModulePrefab();
        sb.CPSitePrefab = CPSitePrefab();
        SpaceBaseBeatify beat = go.AddComponent<SpaceBaseBeatify>();
        beat.SBBPrefab = PulsePrefab();
        beat.Base = sb;
        return go;
    }

    /// <summary>A station module: SpaceBaseModule.Initialize adds its graphics child (collider, layer 9) and its functionality.</summary>
    public static GameObject ModulePrefab()
    {
        GameObject go = Prefab("Module", Stations);
        go.AddComponent<SpaceBaseModule>();
        return go;
    }

    /// <summary>Construction site marker (ConstructionProject.OnStart).</summary>
    public static GameObject CPSitePrefab()
    {
        GameObject go = Prefab("CPSite", Default);
        go.AddComponent<CPSite>();
        Sprite(Child("Graphics", go));
        return go;
    }

    /// <summary>A pulse sent along a station connection (SpaceBaseBeatify).</summary>
    public static GameObject PulsePrefab()
    {
        GameObject go = Prefab("Pulse", Default);
        go.AddComponent<MovingDecayingObject>().Speed = 5f;
        Sprite(go);
        return go;
    }

    /// <summary>Item crate: tagged "Crate" (Core.GetCratesInRadius), interactable, picked up with the Interact action.</summary>
    public static GameObject ItemCratePrefab()
    {
        GameObject go = Prefab("ItemCrate", Interactables);
        go.tag = "Crate";
        go.AddComponent<ItemCrate>();
        go.AddComponent<CircleCollider2D>().radius = 1f;
        Sprite(Child("Graphics", go));
        return go;
    }

    /// <summary>Mob base: collider sized by FillFromTemplate, a static body (its shots read the attacker's Rigidbody2D; a static entity is not moved by hits), ships found on the Ships layer.</summary>
    public static GameObject MBPrefab()
    {
        GameObject go = Prefab("MB", Interactables);
        MobBase mb = go.AddComponent<MobBase>();
        mb.layer = Mask(Ships);
        go.AddComponent<CircleCollider2D>().radius = 5.6f;
        Body(go, RigidbodyType2D.Static);
        return go;
    }

    /// <summary>Interact-only entity: collider sized by FillFromTemplate; the graphics child comes from FillGraphics.</summary>
    public static GameObject IOEPrefab()
    {
        GameObject go = Prefab("IOE", Interactables);
        go.AddComponent<InteractOnlyEntity>();
        go.AddComponent<CircleCollider2D>().radius = 1.4f;
        return go;
    }

    /// <summary>Free spot for a new station: FillFromRepresentation sets its collider radius to Scale.</summary>
    public static GameObject SpaceBaseSpotPrefab()
    {
        GameObject go = Prefab("SpaceBaseSpot", Markers);
        SpaceBaseSpot s = go.AddComponent<SpaceBaseSpot>();
        s.Scale = 1f;
        go.AddComponent<CircleCollider2D>().radius = 1f;
        return go;
    }

    /// <summary>Jump gate: no code adds its art, so the prefab carries the sprite child; interactable at 18 units.</summary>
    public static GameObject SpaceGatePrefab()
    {
        GameObject go = Prefab("SpaceGate", Interactables);
        GateEntity g = go.AddComponent<GateEntity>();
        g.Scale = 1f;
        go.AddComponent<CircleCollider2D>().radius = 4f;
        Sprite(Child("Graphics", go));
        return go;
    }

    /// <summary>Aurora road marker: the head of a chain draws the route with its LineRenderer.</summary>
    public static GameObject AuroraPrefab()
    {
        GameObject go = Prefab("Aurora", Markers);
        AuroraRoad a = go.AddComponent<AuroraRoad>();
        LineRenderer lr = go.AddComponent<LineRenderer>();
        lr.useWorldSpace = true;
        lr.positionCount = 0;
        lr.enabled = false;
        a.renderer = lr;
        go.AddComponent<CircleCollider2D>().radius = 1f;
        return go;
    }

    // ---------------- effects ----------------

    /// <summary>Core.ExplosionPrefab: splits the dying entity's CSSprite into pieces, then destroys itself.</summary>
    public static GameObject Explosion()
    {
        GameObject go = Prefab("Explosion", Default);
        CSSpriteExplosion e = go.AddComponent<CSSpriteExplosion>();
        GameObject piece = Prefab("ExplosionPiece", Default);
        piece.AddComponent<MeshFilter>();
        piece.AddComponent<MeshRenderer>();
        piece.AddComponent<CSSpriteExplosionPiece>();
        e.PiecePrefab = piece;
        return go;
    }

    /// <summary>A projectile's hit flash (Projectile.Explosion): a sprite that decays.</summary>
    public static GameObject HitEffect()
    {
        GameObject go = Prefab("Hit", Default);
        go.AddComponent<DecayObject>().LifeTime = 0.3f;
        Sprite(go);
        return go;
    }

    // ---------------- projectiles ----------------

    /// <summary>A flying shot: dynamic body, small circle collider, coloured sprite.</summary>
    static GameObject ShotPrefab<T>(string name, WeaponType type, float speed, float radius, GameObject hit) where T : Projectile
    {
        GameObject go = Prefab(name, Projectiles);
        T p = go.AddComponent<T>();
        p.type = type;
        p.Speed = speed;
        p.Explosion = hit;
        Sprite(go);
        go.AddComponent<CircleCollider2D>().radius = radius;
        Rigidbody2D rb = Body(go, RigidbodyType2D.Dynamic);
        rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
        rb.mass = 0.01f;
        return go;
    }

    /// <summary>Ray (WeaponType 0): stays on the ship (no Rigidbody2D, which Projectile.Update would detach), drawn by a LineRenderer, hits by raycast.</summary>
    static GameObject RayProjectilePrefab(GameObject hit)
    {
        GameObject go = Prefab("RayProjectile", Projectiles);
        RayProjectile p = go.AddComponent<RayProjectile>();
        p.type = WeaponType.Ray;
        p.Explosion = hit;
        p.colliders = HitMask;
        LineRenderer lr = go.AddComponent<LineRenderer>();
        lr.useWorldSpace = true;
        lr.positionCount = 2;
        lr.startWidth = 0.3f;
        lr.endWidth = 0.3f;
        go.AddComponent<ParticleSystem>();
        return go;
    }

    /// <summary>Cone (Gravitational): parented to the ship, a generated fan mesh, pushes what is inside.</summary>
    static GameObject ConeProjectilePrefab()
    {
        GameObject go = Prefab("ConeProjectile", Projectiles);
        ConeProjectile p = go.AddComponent<ConeProjectile>();
        p.type = WeaponType.Gravitational;
        go.AddComponent<MeshFilter>();
        go.AddComponent<MeshRenderer>();
        return go;
    }

    // ---------------- entity UI ----------------

    /// <summary>InterfaceCore.HealthShowerPrefab: the bars over an entity (one per shielded part and one for health).</summary>
    public static GameObject HealthShower()
    {
        GameObject go = UiPrefab("HealthShower", 60, 8);
        global::HealthShower h = go.AddComponent<global::HealthShower>();
        h.IndicatorPrefab = IndicatorBar();
        h.offset = new Vector3(0f, 40f, 0f);
        return go;
    }

    /// <summary>HealthShower.IndicatorPrefab: one bar whose Image scales to the value.</summary>
    public static GameObject IndicatorBar()
    {
        GameObject go = UiPrefab("IndicatorBar", 60, 6);
        IngameIndicatorBar b = go.AddComponent<IngameIndicatorBar>();
        GameObject bar = UiChild("Bar", go, 60, 6);
        Image img = bar.AddComponent<Image>();
        img.sprite = Ui.Blank;
        b.bar = img;
        b.targetscale = 1f;
        return go;
    }

    /// <summary>SpaceBaseModuleManager.MarkerPrefab: a label following a station module.</summary>
    public static GameObject ModuleLabel()
    {
        GameObject go = UiPrefab("ModuleLabel", 160, 30);
        SpaceBaseModuleLabel l = go.AddComponent<SpaceBaseModuleLabel>();
        l.text = UiChild("Label", go, 160, 30).AddComponent<TMPro.TextMeshProUGUI>();
        return go;
    }

    /// <summary>FloatUpReplicas.ReplicaPrefab: a line of speech over an object.</summary>
    public static GameObject Replica()
    {
        GameObject go = UiPrefab("Replica", 300, 40);
        go.AddComponent<global::Replica>();
        UiChild("ReplicaText", go, 300, 40).AddComponent<Text>();
        return go;
    }

    // ---------------- building blocks ----------------

    /// <summary>A new prefab asset root on the given layer.</summary>
    static GameObject Prefab(string name, int layer)
    {
        GameObject go = Runtime.MakePrefab(new GameObject(name));
        go.layer = layer;
        return go;
    }

    static GameObject UiPrefab(string name, float w, float h)
    {
        GameObject go = Runtime.MakePrefab(new GameObject(name, typeof(RectTransform)));
        go.layer = UILayer;
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        return go;
    }

    /// <summary>A child of a prefab, parented at once (so it is an asset before any component is added), on its parent's layer.</summary>
    static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.layer = parent.layer;
        return go;
    }

    static GameObject UiChild(string name, GameObject parent, float w, float h)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform, false);
        go.layer = UILayer;
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        return go;
    }

    static SpriteRenderer Sprite(GameObject go)
    {
        SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
        sr.sprite = Ui.Blank;
        return sr;
    }

    static Rigidbody2D Body(GameObject go, RigidbodyType2D type)
    {
        Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
        rb.bodyType = type;
        rb.gravityScale = 0f;
        rb.drag = 0f;
        rb.angularDrag = 0f;
        rb.freezeRotation = true;
        return rb;
    }

}
