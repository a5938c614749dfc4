/*
 * Runs a hostile base that spawns manned ships around itself on a timer and fires patterned
 * volleys at nearby tagged people, with each pattern chosen by the current health percentage. The
 * base is filled from a MobBaseTemplate when first created, or from a
 * MobBaseSerializableRepresentation when loaded, and SaveToFile writes that representation as
 * JSON. Each DependentUpdate advances the spawn timer, kills the base once health reaches zero and
 * otherwise scans for targets and runs BattleSequence. Weapons live in Cargo, whose item order is
 * the weapon index used by phase strings, and per-phase rotation state lives in PhaseParams.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class MobBase : Entity, Interactable, Requestable, Damageable
{
    /// <summary>
    /// Flat copy of a base's state for JsonUtility. Params, AgressiveTowards and Phases are
    /// assigned by reference from the live object, while Cargo is stored as the string returned by
    /// the container's own save.
    /// </summary>
    [System.Serializable]
    public class MobBaseSerializableRepresentation : EntityStringRepresentation
    {
        public string Name;
        public string UniqueName;
        public string ID;
        public Vector2 pos;
        public Quaternion Rot;

        public bool Boss = false;

        public float Scale;

        public float MaxHealth;
        public float CurrentHealth;
        public float RegenRate;
        public float RegenDelay;

        public int MaxMobs;
        public int SpawnAttempts;
        public float SpawnDelay;

        public bool BlocksBaseBuilding;

        public float Speed;
        public float RotSpeed;

        public float tempT;

        public GameObject graphics;
        public string Graphics;

        public List<SpawnParams> Params;
        public List<string> children = new List<string>();

        public float DistanceToInteract;
        public bool Interactable;
        public string Interaction;


        public string Cargo = "";
        public List<string> AgressiveTowards = new List<string>() ;

        public string SpecialUpdate;

        public List<string> Phases = new List<string>();
        public string Tags = "";
        /// <summary>
        /// Snapshot used only for saving; a reload brings the base back at its live health.
        /// </summary>
        public MobBaseSerializableRepresentation(MobBase template, string parent, string DataPath = "def")
        {
            // The literal "def" means no path was given, so Core.DataPath is used instead; the
            // save and load methods below follow the same convention.
            if (DataPath == "def")
            {
                DataPath = Core.DataPath;
            }
            
            thisType = EntityType.MobBase;

            ID = template.ID;
            UniqueName = template.UniqueName;
            pos = template.transform.position;
            Rot = template.transform.rotation;

            Name = template.Name;
            Boss = template.Boss;

            MaxHealth = template.MaxHealth;

            CurrentHealth = template.CurrentHealth;

            RegenRate = template.RegenRate;
            RegenDelay = template.RegenDelay;

            MaxMobs = template.MaxMobs;
            Scale = template.Scale;

            SpawnAttempts = template.SpawnAttempts;
            SpawnDelay = template.SpawnDelay;

            BlocksBaseBuilding = template.BlocksBaseBuilding;

            Speed = template.Speed;
            RotSpeed = template.RotSpeed;

            Params = template.Params;

            Interactable = template.Interactable;
            Interaction = template.Interaction;
            DistanceToInteract = template.DistanceToInteract;

            Graphics = template.Graphics;

            AgressiveTowards = template.AgressiveTowards;

            SpecialUpdate = template.SpecialUpdate;

            // Saving the cargo writes its own file under parent, so building this snapshot touches
            // the disk and needs that folder to exist first, which SaveToFile ensures.
            Cargo = template.Cargo.SaveToFile(parent, DataPath);

   
            Phases = template.Phases;
            Tags = template.Tags;
        }
    }
    /// <summary>
    /// Ships spawned by this base; their count is subtracted from MaxMobs to cap how many more
    /// AttemptSpawn may create.
    /// </summary>
    public List<Ship> children = new List<Ship>();

    //basic stats

    public string Name;

    public bool Boss = false;

    public float RegenRate = 0;
    public float RegenDelay;


    public Container Cargo = new Container();
    public PersonContainer Passengers = new PersonContainer();

    //spawning info

    public int MaxMobs;

    public int SpawnAttempts;

    public float SpawnDelay;

    public bool BlocksBaseBuilding;

    public float Speed;
    public float RotSpeed;

    public float tempT = 0;

    public LayerMask layer;

    public GameObject graphics;
    public string Graphics;

    public List<string> AgressiveTowards = new List<string>();

    public List<string> Phases = new List<string>();

    public Dictionary<string, float> PhaseParams = new Dictionary<string, float>();

    /// <summary>
    /// A missing key is inserted with 0 before 0 is returned, so a phase's rotation starts at zero
    /// and later reads find the entry.
    /// </summary>
    public float GetParam(string key)
    {
        if (PhaseParams.ContainsKey(key))
        {
            return PhaseParams[key];
        }
        else
        {
            PhaseParams.Add(key, 0);
            return 0;
        }
    }

    public void SetParam(string key, float num)
    {
        if (PhaseParams.ContainsKey(key))
        {
            PhaseParams[key] = num;
        }
        else
        {
            PhaseParams.Add(key, num);
        }
    }
    public List<SpawnParams> Params;

    public float DistanceToInteract;
    public bool Interactable;
    public string Interaction;

    public string SpecialUpdate;

    public string GetAction()
    {
        return Name;
    }

    public override void Start()
    {
        base.Start();
        BossHealthBarController.Main.MobBases.Add(this);
    }
    /// <summary>
    /// When BlocksBaseBuilding is set, a space base spot is created at this position before the
    /// shared kill logic runs.
    /// </summary>
    public override void Kill(float addScale  = 1) 
    { 
        BossHealthBarController.Main.MobBases.Remove(this);
        if (BlocksBaseBuilding)
        {
            EntityFactory.Main.CreateSpaceBaseSpot(transform.position);
        }
        base.Kill(addScale);
    }
    /// <summary>
    /// Returns -1 to signal that this base cannot be interacted with.
    /// </summary>
    public float GetDistance()
    {
        if (Interactable)
        {
            return DistanceToInteract;
        } else
        {
            return -1;
        }
    }

    /// <summary>
    /// Builds a fresh Context seeded from the player's personal context if there is one, exposes
    /// this base as "Object" and launches the sequence named by Interaction; an unknown ID yields
    /// null and nothing launches.
    /// </summary>
    public void Interact()
    {
        Context context = new Context();
        if (PlayerController.Main.person.PersonalContext != null)
        {
            context.AbsorbContext(PlayerController.Main.person.PersonalContext);
        }
        context.SetObject("Object", gameObject);
        SequenceFactory.GetSequenceByID(Interaction, context, PlayerController.Main.person)?.Launch();
    }

    /// <summary>
    /// Instantiates a copy of the graphics prefab as a child placed and rotated like the base, then
    /// multiplies its local scale by Scale, so Scale must be set before this is called.
    /// </summary>
    public void FillGraphics(string image)
    {
      GameObject g =  MonoBehaviour.Instantiate(DatabaseCollection.Main.graphics.GetGraphics(image, 1));

        g.transform.position = transform.position;

        g.transform.SetParent(transform);

        g.transform.rotation = transform.rotation;

        g.transform.localScale *= Scale;

        graphics = g;
    }

    public void FillFromTemplate(MobBaseTemplate template)
    {
        Name = template.Name;
        ID = template.ID;

        Boss = template.Boss;

        MaxHealth = template.Health;

        CurrentHealth = MaxHealth;

        RegenRate = template.RegenRate;
        RegenDelay = template.RegenDelay;

        MaxMobs = template.MaxMobs;
        Scale = template.Scale;

        SpawnAttempts = template.SpawnAttempts;
        SpawnDelay = template.SpawnDelay;

        BlocksBaseBuilding = template.BlocksBaseBuilding;

        Speed = template.Speed;
        RotSpeed = template.RotSpeed;

        Params = template.Params;

         Interactable = template.Interactable;
         Interaction = template.Interaction;
        DistanceToInteract = template.DistanceToInteract;

        FillGraphics(template.Graphics);
        Graphics = template.Graphics;


        AgressiveTowards = template.AgressiveTowards;

        SpecialUpdate = template.SpecialUpdate;

        Tags = template.Tags;

        // Equipped items are added in template order, and that order is the weapon index that a
        // phase string refers to.
        foreach (ItemTemplate it in template.Equiped)
        {
            Cargo.AddItem(ItemFactory.GetItemFromTemplate(it));
        }

        // The collider radius grows with Scale: for Scale 2 it is 4 × 2 × 1.4 = 11.2 units.
        GetComponent<CircleCollider2D>().radius = 4 * Scale * 1.4f;
        Phases = template.Phases;
    }

    /// <summary>
    /// Answers two request kinds, and any other request returns an empty list. A DamageRequest asks
    /// this object for damage takers and spends the damage across them in reverse order.
    /// </summary>
    public List<DataReturn> Request(DataRequest request)
    {
        List<DataReturn> returnvals = new List<DataReturn>();



        if (request as TakeDamageRequest != null)
        {
   

            returnvals.Add(new TakeDamageData(this, 100000));
        }

        if (request as DamageRequest != null)
        {
            List<DataReturn> vals = Request(new TakeDamageRequest());
            vals.Reverse();
            foreach (DataReturn dr in vals)
            {
                if (dr as TakeDamageData != null)
                {
                    TakeDamageData dam = dr as TakeDamageData;
                    // A hit of 250 is under 100000, so all 250 is applied and the loop stops. A
                    // hit of 150000 applies 100000 and leaves 50000 on the request for any
                    // remaining taker.
                    if (dam.DamageTaken > ((DamageRequest)request).Damage)
                    {
                        dam.Taker.Damage(((DamageRequest)request).Damage);
                        break;
                    }
                    else
                    {
                        dam.Taker.Damage(dam.DamageTaken);
                        ((DamageRequest)request).Damage -= dam.DamageTaken;
                    }

                } 
            }
        }


        return returnvals;
    }

    /// <summary>
    /// Picks a random angle in radians and places the ship 14 units from the base in that
    /// direction. The same angle and this base's UniqueName are passed to the factory, and the new
    /// ship is recorded in children.
    /// </summary>
    public void SpawnAttempt(SpawnParams pars)
    {
        float ang = Random.Range(0, 2 * Mathf.PI);

        Vector2 offset = new Vector2(Mathf.Cos(ang), Mathf.Sin(ang)) * 14;

        MannedShipTemplate target = DatabaseCollection.Main.mshipTemplates.GetMannedShipFromLink(pars.EntToSpawn);
        var createdEnt = EntityFactory.Main.CreateMannedShipFromTemplate(target, (Vector2)transform.position + offset, ang, UniqueName, false);
        
        children.Add(createdEnt.GetComponent<Ship>());
    }

    /// <summary>
    /// Weighted random choice: running totals of each entry's Probability form bounds, and the draw
    /// picks the first bound it falls under. With probabilities 0.2, 0.5 and 0.3 the bounds are
    /// 0.2, 0.7 and 1.0, so a draw of 0.5 spawns the second entry.
    /// </summary>
    public void AttemptSpawn()
    {
        float currentRatio = 0;
        List<float> bounds = new List<float>();

        List<SpawnParams> spawns = new List<SpawnParams>();

        foreach(SpawnParams spawn in Params)
        {
            spawns.Add(spawn);
        }
        foreach (SpawnParams spawn in spawns)
        {
                currentRatio += spawn.Probability;
                bounds.Add(currentRatio);
        }

        // Capped by both SpawnAttempts and the room left under MaxMobs; once children reaches
        // MaxMobs this is zero or negative and nothing spawns.
        float attempts = Mathf.Min(MaxMobs - children.Count, SpawnAttempts);
        for (int i = 0; i < attempts; i++){
            // Drawing to just under the total keeps the draw below the last bound, so some entry
            // is picked whenever the total exceeds 0.001; with no Params nothing is picked.
            float selection = Random.Range(0, currentRatio - 0.001f);
            for (int j = 0; j < bounds.Count; j++)
            {
                if (selection < bounds[j])
                {
                    SpawnAttempt(spawns[j]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Looks only at the first passenger of each ship in range and adds that person once, on the
    /// first matching tag. As a side effect, an AI pilot within 50 units that is not already in
    /// BattleMode is told to react to an attack by this base.
    /// </summary>
    public List<Person> GetPeopleAround(float dist, List<string> tags)
    {
        List<Person> PeopleAround = new List<Person>();
        foreach (Collider2D coll in Physics2D.OverlapCircleAll(transform.position, dist, layer))
        {
            if (coll.GetComponent<Ship>() != null)
            {
                if (coll.GetComponent<Ship>().Passengers.Passengers.Count > 0)
                {
                    foreach (string tag in tags)
                    {
                        if (coll.GetComponent<Ship>().Passengers.Passengers[0].Tags.Contains(tag))
                        {

                            Person pers = coll.GetComponent<Ship>().Passengers.Passengers[0];
                            PeopleAround.Add(pers);
                            if ((pers.controller as ArtificialController) != null)
                            {
                                if ((pers.controller as ArtificialController).CurrentMode as BattleMode == null)
                                {
                                    if (Vector3.Distance(pers.controller.transform.position, transform.position) < 50)
                                    {
                                        (pers.controller as ArtificialController).ReactToAttack(this);
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }
        return PeopleAround;
    }

    /// <summary>
    /// Fires the given weapon slot with a pattern rotated by the angle stored under ord + "rot",
    /// then advances that angle by speed per second of Time.deltaTime. The angle advances even when
    /// the slot is missing or is not a Weapon.
    /// </summary>
    public void RotationalFire(int ord , int num, float speed, int weapon, float dist = 15)
    {
        float currRot = GetParam(ord.ToString() + "rot");

  
        if (Cargo.Items.Count > weapon)
        {
            if (Cargo.Items[weapon] as Weapon != null)
            {
                Vector2 offs = dist * Vector2.up;
                ShootWeaponRequest Sreq = new ShootWeaponRequestSpecial(this, null, offs, currRot, num);
                (Cargo.Items[weapon] as Weapon).Request(Sreq);
            }
        }

        SetParam(ord.ToString() + "rot", currRot + speed * Time.deltaTime);
    }
    /// <summary>
    /// Each Phases entry reads "min|max|num|pattern|speed|weapon", with an optional seventh field
    /// for distance. A phase runs while the health percentage is within min and max inclusive, and
    /// several phases may run in one frame. At 300 of 1000 health (30%), "25|50|8|rot|90|0" is
    /// active and calls RotationalFire with num 8, speed 90, weapon slot 0 and distance 15.
    /// </summary>
    public void BattleSequence(List<Person> enemies)
    {
        for (int i = 0; i < Phases.Count; i++)
        {
            string[] phase = Phases[i].Split("|");
            //check health
            if (!(100 * CurrentHealth / MaxHealth < float.Parse(phase[0]) || (100 * CurrentHealth / MaxHealth > float.Parse(phase[1]))))
            {
                //perform right pattern
                if (phase[3] == "rot")
                {
                    float dist = 15;
                    if (phase.Length > 6)
                    {
                        dist = float.Parse(phase[6]);
                    }
                    RotationalFire(i, int.Parse(phase[2]), float.Parse(phase[4]), int.Parse(phase[5]), dist);
                }
            }
        }
    }
    public override void DependentUpdate(float time)
    {
        base.DependentUpdate(time);
        if (Core.Main.Paused)
        {
            return;
        }
        // The timer keeps counting whether or not targets are present, and resets to zero once it
        // passes SpawnDelay.
        tempT += time;

        if (tempT > SpawnDelay)
        {
            tempT = 0;
            AttemptSpawn();
        }

        // A dead base is killed with addScale 5.6. The separate health check below keeps a base at
        // zero health from scanning or firing in the same update.
        if (CurrentHealth <= 0)
        {

            Kill(5.6f);

        }

        if (CurrentHealth > 0)
        {
            List<Person> people = GetPeopleAround(80, AgressiveTowards);

            if (people.Count > 0)
            {
                BattleSequence(people);
            }

        }
    }

    /// <summary>
    /// Damage has no floor, so CurrentHealth can go below zero; DependentUpdate treats anything at
    /// or below zero as dead.
    /// </summary>
    public void Damage(float f)
    {
        CurrentHealth -= f;
    }

    public void Repair(float f)
    {

    }



    /// <summary>
    /// Restores a saved base with its saved CurrentHealth, not full health. Scale is assigned
    /// before FillGraphics and the collider resize, which both read it.
    /// </summary>
    public void FillFromRepresentation(MobBaseSerializableRepresentation template, string DataPath = "def")
    {

        Debug.Log("Datapath: " + DataPath);
        if (DataPath == "def")
        {
            DataPath = Core.DataPath;
        }

        ID = template.ID;

        UniqueName = template.UniqueName;

        transform.position = template.pos;
        transform.rotation = template.Rot;    

        Name = template.Name;
        Boss = template.Boss;

        MaxHealth = template.MaxHealth;
        CurrentHealth = template.CurrentHealth;

        RegenRate = template.RegenRate;
        RegenDelay = template.RegenDelay;

        MaxMobs = template.MaxMobs;
        Scale = template.Scale;

        SpawnAttempts = template.SpawnAttempts;
        SpawnDelay = template.SpawnDelay;

        BlocksBaseBuilding = template.BlocksBaseBuilding;

        Speed = template.Speed;
        RotSpeed = template.RotSpeed;

        Params = template.Params;

        Interactable = template.Interactable;
        Interaction = template.Interaction;

        DistanceToInteract = template.DistanceToInteract;

        Graphics = template.Graphics;

        AgressiveTowards = template.AgressiveTowards;

        SpecialUpdate = template.SpecialUpdate;
        FillGraphics(Graphics);

        GetComponent<CircleCollider2D>().radius = 4 * Scale * 1.4f;

        Cargo.LoadFromFile(template.Cargo, DataPath);
        Phases = template.Phases;
        Tags = template.Tags;
    }

    /// <summary>
    /// Creates the base's folder, writes the snapshot as JSON to the base's own file and gives the
    /// snapshot that folder plus a slash as the parent of its cargo file; the shared entity save
    /// runs last.
    /// </summary>
    public override string SaveToFile(string ParentName, string DataPath = "def")
    {
        if (DataPath == "def")
        {
            DataPath = Core.DataPath;
        }

        System.IO.Directory.CreateDirectory(DataPath + GenParentName(ParentName));
        System.IO.File.WriteAllText(DataPath + GetFileName(ParentName), JsonUtility.ToJson(new MobBaseSerializableRepresentation(this, GenParentName(ParentName) + "/", DataPath)));

        return base.SaveToFile(ParentName, "def");
    }
    /// <summary>
    /// The string passed in is parsed directly as the JSON of a MobBaseSerializableRepresentation,
    /// and the shared entity load runs after the fields are restored.
    /// </summary>
    public override void LoadFromFile(string Filename, string DataPath = "def")
    {

        Debug.Log("Datapath_parent: " + DataPath);
        if (DataPath == "def")
        {
            DataPath = Core.DataPath;
        }

        this.FillFromRepresentation(JsonUtility.FromJson<MobBaseSerializableRepresentation>(Filename), DataPath);

        base.LoadFromFile(Filename, DataPath);
    }

    /// <summary>
    /// Editor aid: draws four concentric wire spheres around the base in the Scene view, at radii
    /// 200, 400, 600 and 1000.
    /// </summary>
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, 200);
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, 400);
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position, 600);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, 1000);
    }

}
