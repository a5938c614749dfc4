// Stand-in for UnityEngine.Resources and TextAsset: there are no built-in assets, so lookups find nothing (MoonSharp asks for Lua scripts among them when it sees UnityEngine).
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object[] LoadAll(string path, Type systemTypeInstance) { return new Object[0]; }
    }

    public class TextAsset : Object
    {
        public string text { get { return ""; } }
    }
}
