/*
 * Declares a static JSONUtil class with a SaveFile method that takes a path, a name and an object.
 */
using UnityEngine;

public static class JSONUtil
{
    public static void SaveFile(string path, string name, object obj)
    {
        
    }
}
