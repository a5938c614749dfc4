/*
 * Resolves a text reference to an object for an asking entity. The objfield: and objprop: forms
 * read a named public field or property from another resolved object. Other keys come from the
 * given Context, and NearestShip scans around the asker. Every failure path returns default(T).
 */
using System;
using System.Reflection;
using UnityEngine;
using MoonSharp.Interpreter;

public class ContextRecognizer
{
    public static object GetFromLink(string link)
    {
        return null;
    }

    public static T GetObject<T>(string s, Entity asker, Context context = null)
    {
        // Form is objfield:<ref>:<field>; e.g. objfield:NearestShip:ID takes the first Ship the
        // asker's scan finds and returns its ID field. The inner ref is resolved without the
        // context.
        if (s.StartsWith("objfield:"))
        {
            string[] args = s.Split(':');
            var obj = GetObject<object>(args[1], asker);
            if (obj != null)
            {
                foreach (FieldInfo field in obj.GetType().GetFields())
                {
                    if (field.Name == args[2])
                    {
                        return convertInstanceOfObject<T>(field.GetValue(obj));
                    }
                }
            }

            return default;
        }
        else if (s.StartsWith("objprop:"))
        {
            string[] args = s.Split(':');
            var obj = GetObject<object>(args[1], asker);
            if (obj != null)
            {
                foreach (PropertyInfo property in obj.GetType().GetProperties())
                {
                    if (property.Name == args[2])
                    {
                        return convertInstanceOfObject<T>(property.GetValue(obj));
                    }
                }
            }

            return default;
        }
        else if (context != null && context.ContextDict.ContainsKey(s))
        {
            return context.GetObject<T>(s);
        }
        else
        {
            if (s == "NearestShip")
            {
                // Takes the first Ship among entities within radius 100 of the asker, in the order
                // Scan returns them.
                foreach (Entity ent in asker.Scan(100, 0))
                {
                    if (ent is Ship)
                    {
                        return convertInstanceOfObject<T>(ent);
                    }
                }
            }
        }

        return default;
    }

    public static T convertInstanceOfObject<T>(object o)
    {
        // Failed casts, including null to a value type, yield default(T) instead of throwing.
        try
        {
            return ((T)o);
        }
        catch (Exception)
        {
            return default;
        }
    }
}
