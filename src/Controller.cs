/*
 * Base for the component that connects a person to the ship carrying it. It provides movement,
 * rotation, dashing and shooting as requests to that ship, plus physics-circle scans for nearby
 * entities, people and obstacles. Scans skip the controller's own ship. Most helpers assume the
 * person sits in a Ship, and only some check this with CheckIfShipped. Saving, attack handling and
 * dialog reaction are empty virtual hooks for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MoonSharp.Interpreter;
//persons control ships. Those can either be player-controlled or AI-controlled
using UnityEngine;
using UnityEngine.InputSystem.HID;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;


[MoonSharpUserDataAttribute]
public class Controller : MonoBehaviour, Saveable
{
    public Person person;
    public LayerMask ConsidersColliders;

    public virtual string SaveToFile()
    {
        // Saving is a no-op here; subclasses override these hooks.
        return "";
    }

    public virtual void LoadFromFile(string path)
    {
    }

    public virtual string GetFileContent()
    {
        return "";
    }

    public virtual void LoadFromString(string s)
    {
    }

    public virtual void LoadFromPerson()
    {
        if (person != null)
        {
            // Controller data is loaded only when the person has a non-empty string stored.
            if (person.ControllerData != "")
            {
                LoadFromString(person.ControllerData);
            }
        }
    }

    public virtual void Move(Vector2 Direction)
    {
        (person.Container.HostEntity as Ship).Request(new MoveRequest(Direction));
    }

    public virtual void Rotate(float angle)
    {
        (person.Container.HostEntity as Ship).Rotate(angle);
    }

    public virtual void OnAttack(float dmg, Entity attacker)
    {
    }

    private List<Entity> GetObjectsAround(float dist)
    {
        List<Entity> entities = new List<Entity>();
        Collider2D[] coll = Physics2D.OverlapCircleAll(person.Container.HostEntity.transform.position, dist);
        foreach (Collider2D o in coll)
        {
            // Only colliders with an Entity are kept. A ship whose first passenger is this person
            // is skipped so a scan never returns itself.
            if (o.GetComponent<Entity>() != null)
            {
                if (o.GetComponent<Ship>() != null)
                {
                    if (o.GetComponent<Ship>().Passengers.Passengers.Count > 0)
                    {
                        if (o.GetComponent<Ship>().Passengers.Passengers[0] == person)
                        {
                            continue;
                        }
                    }
                }

                entities.Add(o.GetComponent<Entity>());
            }
        }

        return entities;
    }


    public List<Person> GetPeopleAround(float dist)
    {
        List<Person> people = new List<Person>();
        Collider2D[] coll = Physics2D.OverlapCircleAll(person.Container.HostEntity.transform.position, dist);
        foreach (Collider2D o in coll)
        {
            // Only the first passenger of each ship is reported. Other passengers and non-ship
            // entities are ignored.
            if (o.GetComponent<Ship>() != null)
            {
                if (o.GetComponent<Ship>().Passengers.Passengers.Count > 0)
                {
                    if (o.GetComponent<Ship>().Passengers.Passengers[0] == person)
                    {
                        continue;
                    }

                    people.Add(o.GetComponent<Ship>().Passengers.Passengers[0]);
                }
            }
        }

        return people;
    }

    public List<Vector2> GetCollidersAround(float dist)
    {
        List<Vector2> result = new List<Vector2>();
        // Only colliders on the core's evade layers are counted. For each one, the point nearest
        // the ship is returned.
        Collider2D[] coll = Physics2D.OverlapCircleAll(person.Container.HostEntity.transform.position, dist,Core.Main.EvadeLayers);
        foreach (Collider2D o in coll)
        {
            result.Add(o.ClosestPoint(person.Container.HostEntity.transform.position));
        }
        return result;
    }

    public virtual void Shoot(int slot)
    {
        if (CheckIfShipped())
        {
            (person.Container.HostEntity as Ship).Request(new ShootRequest(slot));
        }
    }

    public virtual void Roll(Vector2 direction)
    {
        if (CheckIfShipped())
        {
            (person.Container.HostEntity as Ship).Request(new DashRequest(direction));
        }
    }

    public virtual bool CheckIfShipped()
    {
        // True only when every link from person to host is set and the host is a Ship.
        if (person != null && person.Container != null && person.Container.HostEntity!=null && (person.Container.HostEntity is Ship))
        {
            return true;
        }

        return false;
    }
    public virtual void React(DecisionNode node)
    {
        
    }

    public virtual void SendDecisionNode(Person addreser, DecisionNode node)
    {
        addreser.React(node);
    }

    public virtual DecisionNode GetNode(string dialogName, List<object> objs, List<string> strings)
    {
        Context con = new Context();
        // Pairs strings[i] with objs[i] as context keys, so strings must be at least as long as
        // objs. The method returns null whatever the input.
        for (int i = 0; i < objs.Count;i++)
        {
            con.SetObject(strings[i], objs[i]);
        }
        return null;
    }
    public void LookAt(UnityEngine.Vector2 pos)
	{
	    // Rotates by the signed angle from the ship's up vector to the target direction. Example:
	    // a ship facing (0,1) with a target to its right at (1,0) gets -90, a clockwise turn.
	    Rotate(UnityEngine.Vector2.SignedAngle(
	        (UnityEngine.Vector2)person.Container.HostEntity.transform.up,
	        pos - (UnityEngine.Vector2)person.Container.HostEntity.transform.position));
	}

    private void OnDrawGizmos()
    {
    }
}
