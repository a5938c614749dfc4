/*
 * Provides the shared base for scene objects. It has a velocity-based motion model with friction,
 * plus queued actions and timed events processed in DependentUpdate. It also handles collision
 * responses, neighbour scans, info broadcasts, tag checks and save paths. Start numbers each
 * instance from a static counter, registers uninitialised ones with Core and grows them in with
 * the Birth coroutine; OnDestroy deregisters them. Each frame Update either runs the full step and
 * pushes Velocity into the Rigidbody2D or, for background entities, only drifts the transform.
 */
using System.Collections;
using System.Collections.Generic;
using MoonSharp.Interpreter;
using UnityEngine;

public class EntityAction
{
    public virtual void Execute(float time, Entity sender)
    {
    }
}

[MoonSharp.Interpreter.MoonSharpUserData]
public class Entity : MonoBehaviour
{
    public string ID;
    public string UniqueName;

    public float LastTime; //используется для вычисление времени стандартного фона вселенной

    public bool IsBackground = false;

    /// <summary>
    /// Shared by all entities; Start hands out its value as EntID and then increments it, so
    /// instances get 0, 1, 2 and so on in start order.
    /// </summary>
    protected static long Counter;

    public long EntID;

    public float BaseMass = 1;
    public bool IsStatic = true; //если оно статическое то на него нельзя (или не нужно) делать силы
    public Vector2 Velocity; //для нестатических им ставится rigidbody 2D
    public string Tags;
    public float Scale;
    public float Friction;
    public HealthShower shower;
    public float MaxHealth;
    public float CurrentHealth;


    public List<EntityAction> PlannedActions = new List<EntityAction>();
    public List<Event> currentEvents = new List<Event>();
    public List<Modifier> modifiers = new List<Modifier>();


    public float Mass
    {
        get
        {
            return GetMass();
        }
    }

    public virtual float GetMass()
    {
        return BaseMass;
    }

    public bool Initialized;

    public Rigidbody2D rigid;

    /// <summary>
    /// Spawns an explosion sized Scale times addScale only when a CSSprite child exists, then
    /// destroys the object, which triggers OnDestroy's deregistration.
    /// </summary>
    public virtual void Kill(float addScale = 1f)
    {
        if(GetComponentInChildren<CSSprite>() != null && transform != null)
        Core.Main.CreateExplosion(transform.position, Scale * addScale, GetComponentInChildren<CSSprite>());
        Destroy(gameObject);
    }

    public virtual void OnCollisionEnter2D(Collision2D col)
    {
        if (!IsStatic)
        {
            foreach (var item in col.contacts)
            {
                // Each contact adds its tangent impulse times its normal, scaled by 100, over one
                // fixed step.
                AddForce(item.tangentImpulse * item.normal * 100, Time.fixedDeltaTime);
            }

            // Velocity is mirrored about the first contact's normal, e.g. (1,-1) against normal
            // (0,1) becomes (1,1).
            Velocity = Vector2.Reflect(Velocity, col.contacts[0].normal);
        }
    }

    public virtual void OnCollisionStay2D(Collision2D col)
    {
        if (!IsStatic)
        {
            foreach (var item in col.contacts)
            {
                AddForce(item.tangentImpulse * item.normal * 100, Time.deltaTime);
            }
        }
    }

    public virtual void Start()
    {
        EntID = Counter;
        rigid = GetComponent<Rigidbody2D>();
        if (rigid != null)
        {
            rigid.mass = Mass;
        }

        Counter++;
        if (!Initialized)
        {
            // An uninitialised entity gets UniqueName ID plus EntID, e.g. ID rock and EntID 7 give
            // rock7, and is added to Core's registry.
            UniqueName = ID + EntID;
            Core.Main.AddEntityToBase(this);
        }

        StartCoroutine("Birth");
    }

    public void FillFromTemplate(EntityTemplate template)
    {
        // Only a ship template has an effect here: the object is destroyed.
        if (template is ShipTemplate)
        {
            Destroy(gameObject);
        }
    }

    public virtual void DependentUpdate(float time) //для режима редактирования он не вызывается
    {
        // Exponential decay: Friction 2, Mass 1 and time 0.5 multiply Velocity by e^-1, about
        // 0.37.
        Velocity = Velocity * Mathf.Exp(-Friction * time / Mass);
        int queued;
        // The count is taken first, so actions queued while these run wait for the next update;
        // each runs from the front and is then removed.
        if ((queued = PlannedActions.Count) > 0)
        {
            for (int i = 0; i < queued; i++)
            {
                PlannedActions[0].Execute(time, this);
                PlannedActions.RemoveAt(0);
            }
        }

        List<Event> finished = new List<Event>();
        for (int i = 0; i < currentEvents.Count; i++)
        {
            currentEvents[i].Update(time);
            if (currentEvents[i].CheckIfFinished())
            {
                finished.Add(currentEvents[i]);
            }
        }

        // Finished events are removed after the loop, so removal doesn't shift indices while
        // events are updated.
        foreach (var item in finished)
        {
            currentEvents.Remove(item);
        }


    }

    public void AddForce(Vector2 force, float time = 0) //мощность силы должна иметь вид F\Delta t /m
    {
        // E.g. force (10,0), time 0.5 and Mass 2 add (2.5,0) to Velocity.
        Velocity = Velocity + (force * time / Mass);
    }

    public virtual float GetMaxAngle()
    {
        return 360;
    }

    public void Rotate(float angle)
    {
        // The step is clamped to plus or minus GetMaxAngle; with the default 360, a request of 400
        // becomes 360.
        angle = Mathf.Clamp(angle, -GetMaxAngle(), GetMaxAngle());
        transform.rotation *= Quaternion.Euler(0, 0, angle);
    }


    public virtual void BackgroundUpdate()
    {
        DependentUpdate(Time.fixedDeltaTime);
        LastTime = Time.time;
    }

    public virtual void BroadcastInfo(InfoPiece info, float radius = 20)
    {
        foreach (var item in Physics2D.OverlapCircleAll(transform.position, radius))
        {
            // Skips colliders on this entity's own GameObject and those without a CanFeedInfo
            // component.
            if (item.gameObject != this.gameObject && item.GetComponent<CanFeedInfo>() != null)
            {
                item.GetComponent<CanFeedInfo>().FeedInfo(info);
            }
        }
    }

    public virtual List<Entity> Scan(float radius, LayerMask lr)
    {
        List<Entity> res = new List<Entity>();


        // Checks every collider within radius regardless of lr; only this entity itself is
        // excluded.
        var gos = Physics2D.OverlapCircleAll(transform.position, radius);
        if (gos.Length != 0)
        {
            foreach (var g in gos)
            {
                if (g.GetComponent<Entity>() != null && g.GetComponent<Entity>() != this)
                {
                    res.Add(g.GetComponent<Entity>());
                }
            }
        }

        return res;
    }

    public override string ToString()
    {
        return "ENT_" + UniqueName;
    }


    void Update()
    {
        if (!IsBackground)
        {
            DependentUpdate(Time.deltaTime);
            LastTime = Time.time;
            if (rigid != null)
            {
                rigid.velocity = Velocity;
            }
        }
        else
        {
            // Background entities skip DependentUpdate and the Rigidbody and simply drift by
            // Velocity.
            transform.position += (Vector3)Velocity * Time.fixedDeltaTime;
        }
    }

    IEnumerator Birth()
    {
        Vector3 fullScale = transform.localScale;
        // 21 steps scale the object from 0 to full size in 0.05 increments, waiting 0.01 s between
        // steps.
        for (int i = 0; i <= 20; i++)
        {
            transform.localScale = i * 0.05f * fullScale;
            yield return new WaitForSeconds(0.01f);
        }

        yield break;
    }

    private void OnDestroy()
    {
        if (Core.Main != null) Core.Main.DeregisterEntity(this);
    }

    public string GetFileName(string parent)
    {
        // E.g. parent Loc and UniqueName rock7 give Loc/ENT_rock7.entity_inst.
        return parent + "/" + ToString() + ".entity_inst";
    }

    public string GenParentName(string parent)
    {
        return parent + "/" + ToString();
    }

    public virtual string SaveToFile(string ParentName, string DataPath = "def") //парент - обычно название локации; для доков название документа. Короче путь.
    {
        if (DataPath == "def") DataPath = Core.DataPath;
        // Writes nothing here; subclasses write their JSON first and then return this relative
        // path.
        return GetFileName(ParentName);
    }

    public virtual void LoadFromFile(string Filename, string DataPath = "def")
    {
    }


    public bool CheckTag(string s)
    {
        // Tags is a pipe-separated list matched exactly, e.g. Tags a|b and s equal to b return
        // true.
        foreach (var item in Tags.Split('|'))
        {
            if (item == s) return true;
        }

        return false;
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }

    public Quaternion GetRotation()
    {
        return transform.rotation;
    }
}
