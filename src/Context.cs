/*
 * Holds a string-keyed bag of values that controller modes share, plus a small text-condition
 * evaluator. Modes write their results with SetObject and read them back typed with GetObject.
 * CheckCondition splits a condition on '|' first and then on '&', so '|' binds loosest. Recognized
 * prefixes test the chooser's quest, battle state, money or health, and 'key=value' compares a
 * stored string.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;
public class Context
{
    public Dictionary<string, object> ContextDict = new Dictionary<string, object>();

    /// <summary>
    /// Adds the key or overwrites its value; a null ID throws, since Dictionary keys cannot be
    /// null.
    /// </summary>
    public void SetObject(string ID, object obj)
    {
        if (!ContextDict.ContainsKey(ID))
        {
            ContextDict.Add(ID, obj);
        }
        else
        {
            ContextDict[ID] = obj;
        }
    }

    /// <summary>
    /// A missing key, or a value that is not a T, gives default(T).
    /// </summary>
    public T GetObject<T>(string ID)
    {
        if (ID != null && ContextDict.ContainsKey(ID))
        {
            return convertInstanceOfObject<T>(ContextDict[ID]);
        }
        return default(T);
    }

    public void Print()
    {
        foreach (var item in ContextDict.Keys)
        {
            var ko = ContextDict[item] as object;
        }
    }

    /// <summary>
    /// Casting from object unboxes value types exactly, so a boxed int read as float fails and
    /// yields 0. A null read as a value type also ends in the catch and gives the default.
    /// </summary>
    public static T convertInstanceOfObject<T>(object o)
    {
        try
        {
            return (T)o;
        }
        catch (Exception)
        {
            return default(T);
        }
    }

    /// <summary>
    /// Add new items, don't replace old ones
    /// </summary>
    public void AbsorbContext(Context cont)
    {
        // Existing keys win: absorbing {a:1, b:2} into {a:5} gives {a:5, b:2}.
        foreach (var item in cont.ContextDict)
        {
            if (!ContextDict.ContainsKey(item.Key))
            {
                ContextDict.Add(item.Key, item.Value);
            }
        }
    }

    /// <summary>
    /// An unrecognized or empty condition leaves satisfied at true.
    /// </summary>
    public bool CheckCondition(string condition, Person chooser)
    {

        bool satisfied = true;
        if (condition == null) {
            return true;
        }
        // "a&b|c" splits here into "a&b" and "c", which reads as (a and b) or c. Once one part is
        // true, || skips evaluating the rest.
        if (condition.Contains("|"))
        {
            var res = condition.Split('|');
            bool status = false;
            foreach (var part in res)
            {
                status = status || (CheckCondition(part, chooser));
            }
            satisfied = status;
            return satisfied;
        }
        
        if(condition.Contains("&"))
        {
            var res = condition.Split('&');
            bool status = true;
            foreach (var part in res)
            {
                status = status && (CheckCondition(part, chooser));
            }
            satisfied = status;
            return satisfied;
        }

        // Negation is applied after splitting, so "!a&b" means (not a) and b.
        if (condition.StartsWith("!", StringComparison.InvariantCulture))
        {
            return !CheckCondition(condition.Substring(1), chooser);
        }
        
        // The prefix blocks do not return, so a later check in this method can still override
        // satisfied.
        if (condition.StartsWith("hasquest", StringComparison.InvariantCulture))
        {
            satisfied = false;
            if(chooser.controller is StationController)
            {
                if ((chooser.controller as StationController).GetComponent<CommandModuleFunctionality>().CurrentQuest != null)
                {
                    satisfied = true;
                }
            }
        }
        
        // Plain "inbattle" is true in BattleMode or HeistMode. "inbattle:key" needs BattleMode
        // with the Entity stored under key among the enemies, while HeistMode passes whatever the
        // key. Non-AI controllers give false.
        if (condition.StartsWith("inbattle", StringComparison.InvariantCulture)) {
            var par = condition.Split(':');
            if(chooser.controller is ArtificialController)
            {
                if((chooser.controller as ArtificialController).CurrentMode is BattleMode)
                {
                    if(par.Length > 1)
                    {
                        if(((chooser.controller as ArtificialController).CurrentMode as BattleMode).Enemies.Count > 0)
                        {
                            if(((chooser.controller as ArtificialController).CurrentMode as BattleMode).Enemies.Contains(GetObject<Entity>(par[1])))
                            {
                                satisfied = true;
                            }
                            else
                            {
                                satisfied = false;
                            }
                        }
                        else
                        {
                            satisfied = false;
                        }
                    }
                    else
                    {
                        satisfied = true;
                    }
                }
                else if ((chooser.controller as ArtificialController).CurrentMode is HeistMode)
                {
                    satisfied = true;
                }
                else
                {
                    satisfied = false;
                }
            }
            else
            {
                satisfied = false;
            }
        }

        // "money>50" is true when the chooser holds more than 50.
        if (condition.StartsWith("money", StringComparison.InvariantCulture) && condition.Contains(">"))
        {
            var split = condition.Split('>');
            return chooser.Money > float.Parse(split[1]);
        }
        // "health:30" tests the chooser's host entity, and "health:30:key" tests the Entity stored
        // under key. Plain "health" leaves satisfied as it was.
        if (condition.StartsWith("health", StringComparison.InvariantCulture))
        {
            var split = condition.Split(':');
            if(split.Length > 1)
            {
                if(split.Length > 2)
                {
                    satisfied = GetObject<Entity>(split[2]).CurrentHealth > float.Parse(split[1]);
                }
                else
                {
                    satisfied = chooser.Container.HostEntity.CurrentHealth > float.Parse(split[1]);
                }
            }
        }
        else if (condition.Contains("="))
        {
            // "faction=pirates" is true when the string stored under "faction" equals "pirates"; a
            // missing key reads as null, giving false.
            var split = condition.Split('=');
            var what = split[0];
            var to = split[1];
            return GetObject<string>(what) == to;
        }

        return satisfied;
    }
}
