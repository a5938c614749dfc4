/*
 * A scene entity the player can interact with and that can be damaged. It holds health, scaled
 * graphics, a group of people, and two sequence IDs: one launched on interaction and one on death.
 * It is built either from a database template through FillFromTemplate, or from saved JSON through
 * LoadFromFile and then FillFromRepresentation. It is saved through the nested representation.
 * Damage arrives through Damage or the Request protocol, and DependentUpdate calls Kill once
 * health is zero or below.
 */
using System.Collections.Generic;
using UnityEngine;


public class InteractOnlyEntity : Entity, Interactable, Damageable, Requestable
{
    public string Graphics;
    public string Name;
    public string SequenceToLaunch;
    public string SequenceOnDeath;
    public float Distance;
    public PersonContainer people = new PersonContainer();
    public bool CanInteract;
    /// <summary>
    /// JSON snapshot of a live entity, mirroring FillFromRepresentation field for field.
    /// </summary>
    [System.Serializable]
    public class IOESerializableRepresentation : EntityStringRepresentation
    {

        // Identification
        public string Name;
        public string UniqueName;
        public string ID;

        // Pos Data
        public Vector2 pos;
        public Quaternion Rot;

        // Internal representation
        public float Scale;
        public float MaxHealth;
        public float CurrentHealth;

        // IOE Data
        public bool CanInteract;
        public float Distance;
        public string SequenceToLaunch;
        public string SequenceOnDeath;

        // People data
        public string People;

        // Graphics
        public string Graphics;

        /// <summary>
        /// Building the snapshot has a side effect: the people are written out under parent, and
        /// People keeps whatever string that save returns.
        /// </summary>
        public IOESerializableRepresentation(InteractOnlyEntity template, string parent, string DataPath = "def")
        {
            thisType = EntityType.InteractOnlyEntity;
            ID = template.ID;

            UniqueName = template.UniqueName;
            pos = template.transform.position;
            Rot = template.transform.rotation;

            Name = template.Name;


            MaxHealth = template.MaxHealth;
            CurrentHealth = template.CurrentHealth;
            Scale = template.Scale;

            CanInteract = template.CanInteract;
            Distance = template.Distance;
            SequenceToLaunch = template.SequenceToLaunch;
            SequenceOnDeath = template.SequenceOnDeath;
            Graphics = template.Graphics;

            // "def" stands for Core.DataPath, as elsewhere.
            if (DataPath == "def")
            {
                DataPath = Core.DataPath;
            }
            People = template.people.SaveToFile(parent, DataPath);

        }
    }

    public void Damage(float f)
    {
        CurrentHealth -= f;
    }
    public string GetAction()
    {
        return Name;
    }

    /// <summary>
    /// Returns -1 in place of a range when interaction is disabled.
    /// </summary>
    public float GetDistance()
    {
        return CanInteract ? Distance : -1;
    }
    /// <summary>
    /// Loads the named graphic from the database, places it at this entity's position and rotation,
    /// and parents it. Its local scale is then multiplied by Scale, so Scale must be set before
    /// this call.
    /// </summary>
    public void FillGraphics(string image)
    {
        GameObject graphic = GameObject.Instantiate(DatabaseCollection.Main.graphics.GetGraphics(image, 1));
        graphic.transform.position = transform.position;
        graphic.transform.SetParent(transform);
        graphic.transform.rotation = transform.rotation;
        graphic.transform.localScale *= Scale;
    }

    /// <summary>
    /// Health starts full. People are rebuilt from the template's links, replacing any earlier
    /// container.
    /// </summary>
    public void FillFromTemplate(InteractOnlyEntityTemplate template)
    {
        Name = template.Name;
        ID = template.ID;

        MaxHealth = template.Health;
        CurrentHealth = MaxHealth;
        Scale = template.Scale;


        CanInteract = template.CanInteract;
        Distance = template.Distance;
        SequenceToLaunch = template.SequenceToLaunch;
        SequenceOnDeath = template.SequenceOnDeath;

        FillGraphics(template.Graphics);
        Graphics = template.Graphics;

        people = new PersonContainer();
        foreach (string link in template.People)
        {
            PersonTemplate ptemp = DatabaseCollection.Main.peopleTemplates.GetPersonFromLink(link);
            people.Passengers.Add(new Person(ptemp));
        }
        // The collider grows with scale: a Scale of 2 gives a radius of 2.8.
        GetComponent<CircleCollider2D>().radius = Scale * 1.4f;
    }

    /// <summary>
    /// Builds a context from the player's personal context, when there is one, and adds this object
    /// as "Object". If no sequence exists for the ID, the null-conditional call does nothing.
    /// </summary>
    public void Interact()
    {
        Context context = new Context();
        if (PlayerController.Main.person.PersonalContext != null)
        {
            context.AbsorbContext(PlayerController.Main.person.PersonalContext);
        }
        context.SetObject("Object", gameObject);
        SequenceFactory.GetSequenceByID(SequenceToLaunch, context, PlayerController.Main.person)?.Launch();
    }


    /// <summary>
    /// Restores the saved state, then registers the entity with Core and marks it Initialized.
    /// </summary>
    public void FillFromRepresentation(IOESerializableRepresentation template, string path = "def")
    {
        ID = template.ID;
        UniqueName = template.UniqueName;
        transform.position = template.pos;
        transform.rotation = template.Rot;

        Name = template.Name;


        MaxHealth = template.MaxHealth;
        CurrentHealth = template.CurrentHealth;
        Scale = template.Scale;

        CanInteract = template.CanInteract;
        Distance = template.Distance;
        SequenceToLaunch = template.SequenceToLaunch;
        SequenceOnDeath = template.SequenceOnDeath;

        Graphics = template.Graphics;

        // People are reloaded from the reference saved in People, resolved against path.
        people.LoadFromFile(template.People, path);

        // Scale was restored above, so the graphic is sized correctly.
        FillGraphics(Graphics);

        GetComponent<CircleCollider2D>().radius = Scale * 1.4f;

        Core.Main.AddEntityToBase(this);
        Initialized = true;
    }

    public void Repair(float f)
    {
        CurrentHealth += f;
    }

    /// <summary>
    /// Health is checked after the base update, so an entity is killed on the first update in which
    /// its health is zero or lower.
    /// </summary>
    public override void DependentUpdate(float time) {
        base.DependentUpdate(time);
        if(CurrentHealth <= 0) {
            Kill();
        }
    }
    /// <summary>
    /// Creates the folder for the parent's name, then writes this entity's JSON to GetFileName. The
    /// people data goes into that folder. Finally the base save runs with the default path.
    /// </summary>
    public override string SaveToFile(string ParentName, string DataPath = "def")
    {
        if (DataPath == "def")
        {
            DataPath = Core.DataPath;
        }
        System.IO.Directory.CreateDirectory(DataPath + GenParentName(ParentName));
        System.IO.File.WriteAllText(DataPath + GetFileName(ParentName), JsonUtility.ToJson(new IOESerializableRepresentation(this, GenParentName(ParentName) + "/", DataPath)));
        return base.SaveToFile(ParentName,"def");
    }

    /// <summary>
    /// Only an empty SequenceOnDeath skips the death sequence. Otherwise the sequence is launched
    /// with the same context as Interact, before the base Kill runs.
    /// </summary>
    public override void Kill(float addScale = 1)
    {
        if (SequenceOnDeath != "")
        {
            Context context = new Context();
            if (PlayerController.Main.person.PersonalContext != null)
            {
                context.AbsorbContext(PlayerController.Main.person.PersonalContext);
            }
            context.SetObject("Object", gameObject);
            var sequence = SequenceFactory.GetSequenceByID(SequenceOnDeath, context, PlayerController.Main.person);
            Debug.Log(sequence?.ID + " launched due to the death of IOE");
            sequence?.Launch();
        }
        base.Kill(addScale);
    }
    /// <summary>
    /// The string parsed here is the JSON text itself, as EntityFactory passes it. The base load
    /// runs afterwards with the default path.
    /// </summary>
    public override void LoadFromFile(string Filename, string DataPath = "def")
    {
        FillFromRepresentation(JsonUtility.FromJson<IOESerializableRepresentation>(Filename), DataPath);
        base.LoadFromFile(Filename, "def");
    }

    /// <summary>
    /// A TakeDamageRequest returns one entry that can absorb up to 100000. A DamageRequest gathers
    /// those entries from this object and spends the damage across them in reverse order, returning
    /// nothing itself.
    /// </summary>
    public List<DataReturn> Request(DataRequest request)
    {
        List<DataReturn> returns = new List<DataReturn>();
        if(request is TakeDamageRequest)
        {
            returns.Add(new TakeDamageData(this, 100000f));
        }
        if(request is DamageRequest)
        {
            List<DataReturn> takeDmgReturns = Request(new TakeDamageRequest());
            takeDmgReturns.Reverse();
            foreach(DataReturn ret in takeDmgReturns)
            {
                if(ret is TakeDamageData)
                {
                    TakeDamageData data = (TakeDamageData)ret;
                    // When an entry can absorb more than the remaining damage, it takes all of it
                    // and the loop stops. For example, 150 damage against 100000 ends after
                    // Damage(150). Otherwise the entry takes its full capacity, and that amount is
                    // subtracted from the request, which is changed in place.
                    if(data.DamageTaken > ((DamageRequest)request).Damage)
                    {
                        data.Taker.Damage(((DamageRequest)request).Damage);
                        break;
                    }
                    else
                    {
                        data.Taker.Damage(data.DamageTaken);
                        ((DamageRequest)request).Damage -= data.DamageTaken;
                    }
                }
            }

        }
        return returns;
    }
}
