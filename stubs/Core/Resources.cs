// Stand-in for UnityEngine.Resources: there are no built-in assets, so lookups find nothing (MoonSharp asks it for Lua scripts when it sees UnityEngine).
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object[] LoadAll(string path, Type systemTypeInstance) { return new Object[0]; }
    }
}
