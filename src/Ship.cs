/*
 * Models a ship entity whose behaviour is assembled from requests. Request handles some request
 * types on the hull itself, then forwards every request to each equipment slot, modifier and the
 * passenger container, returning all answers. Movement, dashing, mass, threat, damage and repair
 * are worked out by issuing such requests and combining the returned data. A ship is built from a
 * ShipTemplate, loaded from its JSON representation, or refitted through ReplaceHull.
 * DependentUpdate recomputes mass, drives the dash and engine sound, empties cargo and kills the
 * ship at zero health, and periodically looks for a nearby base.
 */
using UnityEngine;
using MoonSharp.Interpreter;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Marks the type for MoonSharp registration so that Lua scripts can use it.
/// </summary>
[MoonSharpUserData]
public class Ship : Entity, Updateable, Requestable, Damageable, CanFeedInfo
{
    public string Name;
    public string Description;
    public HullTemplate HullBase;

    /// <summary>
    /// Sets Scale as (Space / 300) raised to one third, so Space 2400 gives a Scale of about 2.
    /// Scale in turn multiplies the graphics' scale, and the collider radius is Scale * 1.4.
    /// </summary>
    public int Space;

    public GameObject graphics;

    /// <summary>
    /// Holds the subset of EquipmentSlots whose type is Weapon. ShootRequest indexes into it, so
    /// every path that changes EquipmentSlots rebuilds it.
    /// </summary>
    public List<EquipmentSlot> WeaponSlots = new List<EquipmentSlot>();

    public string Producer;

    public float Armor;
    public int Weight;
    public SpaceBase OnBase;

    public AudioSource EngineSound;
    /// <summary>
    /// Holds the sum of the MassData answers to a MassRequest, refreshed every DependentUpdate and
    /// after each Drop.
    /// </summary>
    public float ComputedMass = 1;

    public List<EquipmentSlot> EquipmentSlots = new List<EquipmentSlot>();
    public List<Modifier> Modifiers = new List<Modifier>();
    public Container Cargo = new Container();
    public PersonContainer Passengers = new PersonContainer();

    /// <summary>
    /// Holds the impulse stored by a strong enough DashRequest, which DashProc applies and decays.
    /// </summary>
    private Vector2 dashForce;
    protected float PrevVel;
    /// <summary>
    /// Counts ticks down to the next CheckIfOnBase. It is reset to a random value from 25 to 39 so
    /// that checks are spread out.
    /// </summary>
    private int num_check_base = 30;

    /// <summary>
    /// Tune the engine sound of the player's ship. Volume targets speed / VolumeScale clamped to
    /// VolumeMin..VolumeMax, pitch targets 1 + speed / PitchScale clamped to 1 ± PitchLim, and
    /// SoundSlide sets how fast both ease toward their targets.
    /// </summary>
    public float PitchScale = 100f;
    public float VolumeScale = 20f;
    public float VolumeMin = 0.3f;
    public float VolumeMax = 0.8f;
    public float PitchLim = 1f;
    public float SoundSlide = 1f;
    public bool ModulateEngine = true;

    /// <summary>
    /// Asks the hull and, through Request, every slot, modifier and passenger for MassData and adds
    /// up the masses. Answers of other types are ignored.
    /// </summary>
    public void RecomputeMass()
    {
        List<DataReturn> res = Request(new MassRequest());
        float val = 0;
        foreach(var x in res)
        {
            if(x is MassData)
            {
                val += (x as MassData).mass;
            }
        }

        ComputedMass = val;
    }


    /// <summary>
    /// Scales ComputedMass down by 3000, so a ComputedMass of 6000 gives 2.
    /// </summary>
    public override float GetMass()
    {
        return ComputedMass / 3000;
    }

    /// <summary>
    /// The JSON form of a ship. Cargo, passengers and each slot are saved to their own files, and
    /// only the returned names are kept here.
    /// </summary>
    public class ShipSerializedRepresentation : EntityStringRepresentation
    {
        public string ID;
        public string UniqueName;
        public Vector2 pos;
        public Quaternion Rot;
        public HullTemplate BaseHull;
        public float Armor;
        public int Weight;
        public int Space;
        public float MaxHealth;
        public float CurrentHealth;
        public float Mass;
        public float Friction;
        public string Cargo;
        public string Passengers;
        public float Scale;
        public string Tags;
        public List<string> slots = new List<string>();

        public string Producer;


        /// <summary>
        /// A DataPath of "def" stands for Core.DataPath. Building this object also writes the
        /// cargo, passenger and slot files, so the parent directory must already exist.
        /// </summary>
        public ShipSerializedRepresentation(Ship dec, string parent, string DataPath = "def")
        {
            if (DataPath == "def")
            {
                DataPath = Core.DataPath;
            }

            ID = dec.ID;
            UniqueName = dec.UniqueName;
            pos = dec.transform.position;
            Rot = dec.transform.rotation;
            BaseHull = dec.HullBase;
            Armor = dec.Armor;
            Weight = dec.Weight;
            MaxHealth = dec.MaxHealth;
            CurrentHealth = dec.CurrentHealth;
            Mass = dec.Mass;
            Friction = dec.Friction;
            thisType = EntityType.Ship;
            Cargo = dec.Cargo.SaveToFile(parent, DataPath);
            Space = dec.Space;
            Passengers = dec.Passengers.SaveToFile(parent, DataPath);
            Tags = dec.Tags;
            Scale = dec.Scale;

            Producer = dec.Producer;

            foreach (var x in dec.EquipmentSlots)
            {
                slots.Add(x.SaveToFile(parent, DataPath));
            }
        }
    }

    /// <summary>
    /// Creates the ship's directory first, because the representation's constructor writes cargo,
    /// passenger and slot files under it. It then writes the ship JSON and returns whatever the
    /// base class save returns.
    /// </summary>
    public override string SaveToFile(string ParentName, string DataPath = "def")
    {
        if (DataPath == "def")
        {
            DataPath = Core.DataPath;
        }

        System.IO.Directory.CreateDirectory(DataPath + GenParentName(ParentName));

        string str = JsonUtility.ToJson(new ShipSerializedRepresentation(this, GenParentName(ParentName) + "/", DataPath));
        File.WriteAllText(DataPath + GetFileName(ParentName), str);

        return base.SaveToFile(ParentName, "def");

    }

    public override void LoadFromFile(string Filename, string DataPath = "def")
    {
        if (DataPath == "def")
        {
            DataPath = Core.DataPath;
        }

        // Parses Filename itself as JSON text rather than opening it as a path.
        var rep = JsonUtility.FromJson<ShipSerializedRepresentation>(Filename);

        FillFromRepresentation(rep, DataPath);
        base.LoadFromFile(Filename, DataPath);
    }

    /// <summary>
    /// Sets OnBase to the first base in Core.Main.Base within 90 units, or to null if there is
    /// none. When ranges overlap, the collection's order decides.
    /// </summary>
    private void CheckIfOnBase()
    {
        foreach(var x in Core.Main.Base.Values)
        {
            if(Vector3.Distance(transform.position, x.transform.position) < 90)
            {
                OnBase = x;
                return;
            }
        }
        OnBase = null;
    }

    /// <summary>
    /// Restores a ship from its representation. Scale falls back to 1 below 0.01, as when Space is
    /// 0. Slots are created as Accessories before LoadFromFile, and WeaponSlots is filled from
    /// their types only after loading. The method ends by marking the ship initialized and
    /// registering it with Core.
    /// </summary>
    private void FillFromRepresentation(ShipSerializedRepresentation rep, string DataPath = "def")
    {
        if (DataPath == "def")
        {
            DataPath = Core.DataPath;
        }
        ID = rep.ID;
        UniqueName = rep.UniqueName;

        HullBase = rep.BaseHull;
        Armor = rep.Armor;
        Weight = rep.Weight;
        MaxHealth = rep.MaxHealth;
        CurrentHealth = rep.CurrentHealth;
        BaseMass = rep.Mass;
        Friction = rep.Friction;
        Space = rep.Space;
        Scale = Mathf.Pow(Space / 300f, 0.333f);
        if(Scale < 0.01f)
        {
            Scale = 1f;
        }

        Tags = rep.Tags;

        Cargo.LoadFromFile(rep.Cargo, DataPath);

        foreach (var x in rep.slots)
        {
            EquipmentSlot eq = new EquipmentSlot(EquipmentType.Accessories);
            eq.LoadFromFile(x, DataPath);

            EquipmentSlots.Add(eq);
        }

        Passengers.LoadFromFile(rep.Passengers, DataPath);
        Passengers.HostEntity = this;

        transform.position = rep.pos;
        transform.rotation = rep.Rot;

        // Must follow the Scale computation, because FillGraphics multiplies the new graphics'
        // scale by Scale.
        FillGraphics(HullBase.Image);
        foreach (var slot in EquipmentSlots)
        {
            if (slot.Type == EquipmentType.Weapon)
            {
                WeaponSlots.Add(slot);
            }
        }

        GetComponent<CircleCollider2D>().radius = Scale * 1.4f;

        Producer = rep.Producer;

        Initialized = true;

        Core.Main.AddEntityToBase(this);
    }
    



    /// <summary>
    /// Sums SidewaysThrust from every DataReturnMove answer and turns it into this frame's largest
    /// turn. For example, GetMass 0.5, thrust 100 and deltaTime 0.02 give 360 * 0.02 * e^-0.5,
    /// about 4.37.
    /// </summary>
    public override float GetMaxAngle()
    {
        float maxAngle = 360;

        var request = new DataRequestMove();

        var res = Request(request);
        float sidewaysThrust = 0;
        foreach (var x in res)
        {
            if (x is DataReturnMove)
            {
                sidewaysThrust += (x as DataReturnMove).SidewaysThrust;
            }
        }

        // Turn rate per frame decays with mass relative to summed sideways thrust. With no thrust,
        // sidewaysThrust is 0, the exponent goes to minus infinity and the angle becomes 0.
        maxAngle *= Time.deltaTime * Mathf.Exp(-GetMass() * 100 / sidewaysThrust);
        return maxAngle;
    }

    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();

        // Points the passenger container back at this ship, as FillFromRepresentation also does.
        Passengers.HostEntity = this;

        dashForce = Vector2.zero;

        OnLayoutChanged();
    }

    /// <summary>
    /// Destroys the current health display, if there is one, and asks InterfaceCore for a new one
    /// for this ship.
    /// </summary>
    public void OnLayoutChanged()
    {
        if (shower != null)
        {
            Destroy(shower.gameObject);
        }

        InterfaceCore.Main.RequestHealthShower(this);
    }

    /// <summary>
    /// Refits the ship with a bought hull. An old slot is kept when the new hull still has an
    /// unmatched slot of the same type. Old slots without a match unequip into Cargo, and leftover
    /// new slots are appended empty. For example, old [Weapon, Weapon, Accessories] onto new
    /// [Weapon, Accessories, Accessories] keeps the first Weapon and the Accessories slot, unequips
    /// the second Weapon, and adds one empty Accessories slot.
    /// </summary>
    public void ReplaceHull(HullToSell Hull)
    {
        ID = Hull.ID;
        HullBase = Hull.origHull;
        Space = Hull.Space;
        Armor = Hull.Armor;
        MaxHealth = Hull.MaxHealth;
        CurrentHealth = HullBase.MaxHealth;

        Scale = Mathf.Pow(Space / 300f, 1f / 3f);
        if (Scale < 0.01f)
        {
            Scale = 1f;
        }

        List<EquipmentSlot> NewSlots = new List<EquipmentSlot>();
        List<EquipmentSlot> UsedSlots = new List<EquipmentSlot>();

        foreach (var x in Hull.Slots)
        {
            var eqslot = new EquipmentSlot(x);
            NewSlots.Add(eqslot);
        }

        foreach (var x in EquipmentSlots)
        {
            var r = NewSlots.Where(k => k.Type == x.Type).ToList();
            if (r.Count > 0)
            {
                NewSlots.Remove(r[0]);
                UsedSlots.Add(x);
            }
        }

        foreach(var x in EquipmentSlots)
        {
            if (!UsedSlots.Contains(x))
            {
                x.UnEquip(Cargo);
            }
        }

        UsedSlots.AddRange(NewSlots);

        EquipmentSlots = UsedSlots;

        WeaponSlots.Clear();
        foreach (var x in EquipmentSlots)
        {
            if (x.Type == EquipmentType.Weapon)
            {
                WeaponSlots.Add(x);
            }
        }

        // The old graphics are destroyed before new ones are built at the new Scale.
        Destroy(graphics.gameObject);

        FillGraphics(Hull.Image);

        GetComponent<CircleCollider2D>().radius = Scale * 1.4f;
    }

    /// <summary>
    /// Builds a fresh ship from a template. Space and Armor are drawn at random within their sigma
    /// of the hull's values, health starts full, and a random number of the hull's AdditionalSlots
    /// is added after its base slots.
    /// </summary>
    public void FillFromTemplate(ShipTemplate template)
    {
        ID = template.Hull.ID;
        HullBase = template.Hull;
        Space = Random.Range(template.Hull.Space - template.Hull.SpaceSigma, template.Hull.Space + template.Hull.SpaceSigma);
        Armor = Random.Range(template.Hull.Armor - template.Hull.ArmorSigma, template.Hull.Armor + template.Hull.ArmorSigma);
        MaxHealth = HullBase.MaxHealth;
        CurrentHealth = HullBase.MaxHealth;
        Tags = template.Tags;

        Scale = Mathf.Pow(Space / 300f, 0.333f);
        if (Scale < 0.1f)
        {
            Scale = 1f;
        }

        List<EquipmentType> slots = new List<EquipmentType>();

        slots.AddRange(template.Hull.Slots);

        // The int overload of Random.Range excludes its upper bound, so numAdd runs from 0 to
        // AdditionalSlots.Count inclusive.
        int numAdd = Random.Range(0, template.Hull.AdditionalSlots.Count + 1);

        System.Random rnd = new System.Random();

        int[] randomOrder = new int[template.Hull.AdditionalSlots.Count];
        for (int i = 0; i < randomOrder.Length; i++)
        {
            randomOrder[i] = i;
        }
        // Shuffles the indices by sorting them on random keys, so the first numAdd entries pick
        // distinct additional slots.
        randomOrder = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OrderBy(randomOrder, (x) => rnd.Next()));

        for (int i = 0; i < numAdd; i++)
        {
            slots.Add(template.Hull.AdditionalSlots[randomOrder[i]]);
        }

        
        // Only the hull's base slots get equipped; the additional ones stay empty. Template.Equiped
        // must have an entry for each base slot.
        for(int i = 0; i < slots.Count; i++)
        {
            EquipmentSlot eqslot = new EquipmentSlot(slots[i]);
            if (i < template.Hull.Slots.Count)
            {
                var item = ItemFactory.GetItemFromTemplate(template.Equiped[i]);
                Cargo.AddItem(item);
                // The item is placed in Cargo first and is then equipped from Cargo.
                eqslot.Equip(Cargo, item);
            }

            EquipmentSlots.Add(eqslot);
            if (eqslot.Type == EquipmentType.Weapon)
            {
                WeaponSlots.Add(eqslot);
            }
        }

        foreach (var x in template.Inventory)
        {
            Cargo.AddItem(ItemFactory.GetItemFromTemplate(x));
        }

        FillGraphics(template.Hull.Image);
        foreach (var slot in EquipmentSlots)
        {
            // Every slot gets this ship as Host, including the empty additional ones.
            slot.Host = this;
        }

        GetComponent<CircleCollider2D>().radius = Scale * 1.4f;
    }

    /// <summary>
    /// Instantiates the graphics for image as a child at the ship's position and rotation and
    /// multiplies its scale by Scale. It does not remove earlier graphics, which ReplaceHull
    /// destroys itself.
    /// </summary>
    public void FillGraphics(string image)
    {
        GameObject newGraphics = Instantiate(DatabaseCollection.Main.graphics.GetGraphics(image, 1));

        newGraphics.transform.position = transform.position;
        newGraphics.transform.parent = transform;
        newGraphics.transform.rotation = this.transform.rotation;

        newGraphics.transform.localScale *= Scale;

        graphics = newGraphics;
    }

    /// <summary>
    /// Multiplies the Threat of every answer, starting from 1. The hull answers with its health
    /// fraction, so half health plus one part answering 2 gives 0.5 * 2 = 1.
    /// </summary>
    public float GetThreat()
    {
        var res = Request(new GetThreatRequest());
        float threat = 1;
        foreach(var x in res)
        {
            threat *= (x as GetThreatData).Threat;
        }
        return threat;
    }
    /// <summary>
    /// Acts as the dispatch hub for the ship's behaviour. The hull first answers or acts on the
    /// request types it knows, and some of these issue follow-up requests through this same method.
    /// Every request is then passed to each equipment slot, each modifier and the passengers, so
    /// results are ordered hull, slots, modifiers, passengers.
    /// </summary>
    public List<DataReturn> Request(DataRequest request)
    {
        List<DataReturn> results = new List<DataReturn>();

        if (request is TakeDamageRequest)
        {
            // The hull offers to absorb up to 100000 damage. Because it comes first in the
            // results, the reversal in the DamageRequest branch makes it the last to take damage.
            results.Add(new TakeDamageData(this, 100000));
        }
        if (request is GetThreatRequest)
        {
            results.Add(new GetThreatData(CurrentHealth / MaxHealth));
        }

        // Spreads the repair amount over the reversed list of repair candidates, so the parts
        // answering GetHealthToRepair come before the hull. Each candidate gets its full missing
        // health until the amount runs out. For example, 30 against gaps of 10 and then 50 repairs
        // 10 and then 20.
        if (request is RepairRequest)
        {
            var healthLeft = Request(new GetHealthToRepair());
            healthLeft.Reverse();

            float RepairHealth = (request as RepairRequest).Health;
            foreach (var x in healthLeft)
            {
                if (x is ReturnHealthToRepair)
                {
                    ReturnHealthToRepair r = x as ReturnHealthToRepair;
                    if (r.DamageTaken < RepairHealth)
                    {
                        RepairHealth -= r.DamageTaken;
                        r.Taker.Repair(r.DamageTaken);
                    }
                    else
                    {
                        r.Taker.Repair(RepairHealth);

                        RepairHealth = 0;
                        break;
                    }
                }
            }
        }

        if (request is GetHealthToRepair)
        {
            results.Add(new ReturnHealthToRepair(this, MaxHealth - CurrentHealth));
        }

        // Spreads damage over the reversed taker list, so the hull comes last. Each taker absorbs
        // up to its DamageTaken and the rest moves on. For example, 50 damage against a part
        // offering 20 puts 20 there and 30 on the hull. The request's Damage field is decreased in
        // place.
        if (request is DamageRequest)
        {
            var takers = Request(new TakeDamageRequest());
            takers.Reverse();

            foreach (var x in takers)
            {
                if (x is TakeDamageData)
                {
                    TakeDamageData r = x as TakeDamageData;

                    if (r.DamageTaken > (request as DamageRequest).Damage)
                    {
                        r.Taker.Damage((request as DamageRequest).Damage);
                        break;
                    }
                    else
                    {
                        r.Taker.Damage(r.DamageTaken);
                        (request as DamageRequest).Damage -= r.DamageTaken;
                    }
                }
            }
        }

        if (request is ShootRequest)
        {
            // Slot indexes WeaponSlots, not EquipmentSlots, and an index past the end does
            // nothing. The ShootRequest itself is still forwarded to all slots further down.
            int slot = (request as ShootRequest).Slot;

            if (WeaponSlots.Count > slot)
            {
                WeaponSlots[slot].Request(new ShootWeaponRequest(this, null));
            }
        }

        if (request is GetHullHealthRequest)
        {
            GetHullHealthData da = new GetHullHealthData();
            da.MaxHealth = MaxHealth;
            da.CurrentHealth = CurrentHealth;

            results.Add(da);
        }

        // The hull's share of mass is HullBase.Weight plus Weight * Quantity for each cargo item.
        // Slots and other parts can add their own MassData.
        if (request is MassRequest)
        {
            MassData mres = new MassData();
            mres.mass = HullBase.Weight;

            foreach(var x in Cargo.Items)
            {
                mres.mass += x.Weight * x.Quantity;
            }

            results.Add(mres);
        }

        // Sums ThrustData for the requested direction, turns it from the ship's local axes (x
        // right, y up) into world space, and queues it as a force.
        if (request is MoveRequest)
        {
            ThrustRequest thr = new ThrustRequest();
            thr.Direction = (request as MoveRequest).Direction;
            var thrusts = Request(thr);
            Vector2 thrust = Vector2.zero;

            foreach(var x in thrusts)
            {
                if(x is ThrustData)
                {
                    thrust += (x as ThrustData).Thrust;
                }
            }

            thrust = transform.right * thrust.x + transform.up * thrust.y;
            PlannedActions.Add(new ForceAction(thrust));
        }


        // Dash results are tripled and turned into world space like thrust. They are stored only
        // when the squared magnitude exceeds 0.3, and a weaker dash leaves the current dashForce
        // unchanged.
        if (request is DashRequest)
        {
            DashItemRequest dashRequest = new DashItemRequest((request as DashRequest).Direction);
            dashRequest.Direction = (request as DashRequest).Direction;
            var dashes = Request(dashRequest);
            Vector2 thrust = Vector2.zero;

            foreach (var x in dashes)
            {
                if (x is DashData)
                {
                    thrust += (x as DashData).DashResult * 3;
                }
            }

            thrust = transform.right * thrust.x + transform.up * thrust.y;
            if(thrust.sqrMagnitude > 0.3f)
            {
                dashForce = thrust;
            }
        }

        foreach (var x in EquipmentSlots)
        {
            results.AddRange(x.Request(request));
        }

        foreach (var x in Modifiers)
        {
            results.AddRange(x.Request(request));
        }

        results.AddRange(Passengers.Request(request));

        return results;
    }

    /// <summary>
    /// Applies and decays the dash impulse. Above magnitude 40 the graphics tilt with the dash,
    /// between 1 and 40 they ease back toward the body, and at 1 or below they snap to it. While
    /// above 1, the force is applied and multiplied by e^(-3·time). At a time of 0.1 that keeps
    /// about 74% per call, so a force of 100 drops below 1 after 16 calls.
    /// </summary>
    protected void DashProc(float time)
    {
        if (dashForce.magnitude > 40)
        {
            graphics.transform.Rotate(-new Vector3(
                Vector2.Dot(dashForce, transform.up), Vector2.Dot(dashForce, transform.right),
                0
                ) / 3 * Time.deltaTime * 30);
        }
        else if(dashForce.magnitude > 1)
        {
            graphics.transform.rotation = Quaternion.Lerp(graphics.transform.rotation, transform.rotation, 0.7f);
        }
        else
        {
            graphics.transform.rotation = transform.rotation;
        }

        if (dashForce.magnitude > 1)
        {
            PlannedActions.Add(new ForceAction(dashForce));
            dashForce *= Mathf.Exp(-3 * time);
        }
    }

    /// <summary>
    /// Recomputes mass first, so that this tick works with the current cargo. Engine sound plays
    /// only on the ship hosting the player's person and stops while the game is paused. At zero
    /// health or below, every cargo stack is dropped before the ship is killed.
    /// </summary>
    public override void DependentUpdate(float time)
    {
        base.DependentUpdate(time);
        RecomputeMass();


        if (!Core.Main.Paused)
        {
            DashProc(time);
            if (PlayerController.Main.person.Container.HostEntity == this)
            {
                if (ModulateEngine)
                {
                    // Places the sound source ahead of the ship by a tenth of its velocity.
                    EngineSound.transform.position = transform.position + (Vector3)rigid.velocity / 10;
                    EngineSound.volume = Mathf.Lerp(EngineSound.volume, Mathf.Clamp(rigid.velocity.magnitude / VolumeScale, VolumeMin, VolumeMax) * Core.SoundVolume, Time.deltaTime * SoundSlide);
                    EngineSound.pitch = Mathf.Lerp(EngineSound.pitch, Mathf.Clamp(1 + rigid.velocity.magnitude / PitchScale, 1 - PitchLim, 1 + PitchLim), Time.deltaTime * SoundSlide);
                }
                PrevVel = rigid.velocity.magnitude;

                if (!EngineSound.isPlaying)
                {
                    EngineSound.Play();
                }
            }
            else
            {
                EngineSound.Stop();
            }
        }
        else
        {
            EngineSound.Stop();
        }

        if (CurrentHealth <= 0)
        {
            for (int i = Cargo.Items.Count - 1; i >= 0; i--)
            {
                Drop(Cargo.Items[i], Cargo.Items[i].Quantity);
            }
            Kill();
        }

        // Makes CheckIfOnBase run only about every 25 to 39 ticks rather than on every tick.
        num_check_base--;
        if(num_check_base < 0)
        {
            num_check_base = Random.Range(25, 40);
            CheckIfOnBase();
        }
    }

    public void RequestAttention(UpdateReason reason)
    {

    }

    /// <summary>
    /// Changes CurrentHealth without any clamp. The damage and repair branches of Request limit
    /// amounts to what each part reports.
    /// </summary>
    public void Damage(float f)
    {
        CurrentHealth -= f;
    }

    /// <summary>
    /// Spawns a crate of quantity of i two units behind the ship, offset sideways by up to 2 units,
    /// then recomputes mass.
    /// </summary>
    public void Drop(Item i, int quantity = 1)
    {
        EntityFactory.Main.CreateItemCrate(Cargo, i, transform.position - transform.up * 2 + transform.right * Random.Range(-2f, 2f), quantity);
        RecomputeMass();
    }

    public void Repair(float dmg)
    {
        CurrentHealth += dmg;
    }

    /// <summary>
    /// Info goes only to the first passenger, and is dropped when there are no passengers.
    /// </summary>
    public void FeedInfo(InfoPiece piece)
    {
        if (Passengers.Passengers.Count > 0)
        {
            Passengers.Passengers[0].PushInfoPiece(piece);
        }
    }

    /// <summary>
    /// Opens the death panel when the player's person is aboard, before the base class kill runs.
    /// </summary>
    public override void Kill(float addScale = 1)
    {
        if (PlayerController.Main.person.Container.HostEntity == this)
        {
            DeathPanel.Main.Open();
        }
        base.Kill(addScale);
    }

    /// <summary>
    /// Builds colored lines for worn equipment, checking only the first item in each slot. An item
    /// is Broken below 0.01 durability when its max exceeds 0.01, Damaged below 10% of max, and
    /// Worn out below 40%. Healthy or empty slots add nothing, and durability 3 of 50 (6%) gives an
    /// orange Damaged line.
    /// </summary>
    public string GetEquipmentDangerDescription()
    {
        string reliability = "";
        foreach (var x in EquipmentSlots)
        {
            if (x.localContainer.Items.Count > 0)
            {
                var eq = x.localContainer.Items[0] as Equipment;

                if (eq.Durability < 0.01f && eq.MaxDurability > 0.01f)
                {
                    reliability += "\n <color=red>(Broken) " + eq.Name + "</color>\n";
                }
                else if (eq.Durability / eq.MaxDurability < 0.1)
                {
                    reliability += "\n <color=orange>(Damaged) " + eq.Name + "</color>\n";
                }
                else if (eq.Durability / eq.MaxDurability < 0.4)
                {
                    reliability += "\n <color=yellow>(Worn out) " + eq.Name + "</color>\n";
                }
            }
        }
        return reliability;
    }
}
