// Stand-in for Unity's script attributes: markers only, read by the stand-in's serializer where Unity's would.
using System;

namespace UnityEngine
{
    public sealed class SerializeField : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Serialization
{
    // Imported by src, nothing used from it.
    internal static class ImportedOnly { }
}
