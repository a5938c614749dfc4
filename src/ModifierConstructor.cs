using System;
using UnityEngine;

public static class ModifierConstructor
{
    /// <summary>
    /// Picks the modifier class from the text before the first '#'. Only "resource" is handled; any
    /// other type returns null.
    /// </summary>
    public static Modifier Construct(string s)
    {
        string type = s.Split('#')[0];
        Debug.Log("Constructing modifier with setup: " + s);
        Debug.Log("Constructing modifier of type " + type);
        if (type == "resource")
        {
            Debug.Log("Resource modifier identified");
            return new ResourceModifier(s);
        }

        return null;
    }
}
