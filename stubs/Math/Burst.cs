// Stand-in for Unity.Burst's BurstCompile attribute (a marker; code runs as plain .NET).
using System;

namespace Unity.Burst
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Assembly)]
    public class BurstCompileAttribute : Attribute
    {
    }
}
