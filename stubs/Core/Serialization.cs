// Stand-in for Unity's serializer: which fields Unity serializes, JsonUtility (handed on to Newtonsoft.Json) and the deep copy behind Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Cache = new Dictionary<Type, FieldInfo[]>();

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            if (t.IsGenericType && !t.IsSubclassOf(typeof(Object)) && t.Namespace != "UnityEngine.Events") return t.IsSerializable;
            return t.IsSerializable || (t.IsValueType && t.Namespace != null && t.Namespace.StartsWith("Unity"));
        }

        /// <summary>The fields Unity serializes: public or [SerializeField], not static, const, readonly or [NonSerialized], of a serializable type.</summary>
        internal static FieldInfo[] Of(Type type)
        {
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue(type, out FieldInfo[] fields)) return fields;
                var list = new List<FieldInfo>();
                var stack = new Stack<Type>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType) stack.Push(t);
                foreach (Type t in stack)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(CompilerGeneratedAttribute))) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                        if (IsSerializableType(f.FieldType)) list.Add(f);
                    }
                return s_Cache[type] = list.ToArray();
            }
        }
    }

    internal class UnityContractResolver : DefaultContractResolver
    {
        internal static readonly UnityContractResolver Instance = new UnityContractResolver();
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            // Fields that hold UnityEngine.Object references are left out of the JSON entirely.
            // Unity's JsonUtility writes such a reference as its instance ID.
            return SerializedFields.Of(objectType).Where(f => !typeof(Object).IsAssignableFrom(f.FieldType)).Cast<MemberInfo>().ToList();
        }
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty p = base.CreateProperty(member, memberSerialization);
            p.Readable = true;
            p.Writable = true;
            return p;
        }
        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            JsonObjectContract c = base.CreateObjectContract(objectType);
            if (c.DefaultCreator == null && !objectType.IsAbstract) c.DefaultCreator = () => Activator.CreateInstance(objectType, true);
            return c;
        }
    }

    public static class JsonUtility
    {
        static JsonSerializerSettings Settings(bool pretty)
        {
            return new JsonSerializerSettings
            {
                ContractResolver = UnityContractResolver.Instance,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                MaxDepth = 64,
                Formatting = pretty ? Formatting.Indented : Formatting.None,
                FloatParseHandling = FloatParseHandling.Double,
            };
        }
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint) { return obj == null ? "" : JsonConvert.SerializeObject(obj, Settings(prettyPrint)); }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
            object o = Cloner.New(type);
            JsonConvert.PopulateObject(json, o, Settings(false));
            return o;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite) { JsonConvert.PopulateObject(json, objectToOverwrite, Settings(false)); }
    }

    /// <summary>Instantiate: a deep copy of a GameObject tree whose references into the original point at the copy.</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldPositionStays)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(), 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CreateTree(srcGo, map);
            foreach (var kv in map.ToArray())
                if (kv.Key is Component sc) { CopyFields(sc, kv.Value, map, 0); FillDefaults(kv.Value); }
            root.name = srcGo.name + "(Clone)";
            Transform rt = root.transform;
            if (parent != null)
            {
                rt.SetParentQuiet(parent);
                if (worldPositionStays && position == null) { rt.position = srcGo.transform.position; rt.rotation = srcGo.transform.rotation; }
            }
            else if (position == null) { rt.position = srcGo.transform.position; rt.rotation = srcGo.transform.rotation; }
            if (position != null) rt.position = position.Value;
            if (rotation != null) rt.rotation = rotation.Value;
            if (root.activeInHierarchy)
            {
                foreach (var kv in map)
                    if (kv.Value is GameObject g && g.activeInHierarchy)
                        foreach (Component c in g.m_Components.ToArray()) Runtime.Awaken(c);
            }
            return (Object)map[original];
        }

        static GameObject CreateTree(GameObject src, Dictionary<object, object> map)
        {
            var tr = (Transform)Activator.CreateInstance(src.transform.GetType(), true);
            var go = new GameObject(src.name, tr) { layer = src.layer, tag = src.tag };
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            map[src.transform] = tr;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = go;
                go.m_Components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject cc = CreateTree(child.gameObject, map);
                cc.transform.m_Parent = tr;
                tr.m_Children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields.Of(src.GetType()))
            {
                if (f.DeclaringType == typeof(Object)) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
            }
        }

        static object CopyValue(object v, Type declared, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (depth > 10) return null;
            if (t.IsArray)
            {
                var a = (Array)v;
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map, depth + 1), i);
                return na;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object e in list) nl.Add(CopyValue(e, t.GetGenericArguments()[0], map, depth + 1));
                return nl;
            }
            // A struct is returned as it stands, so any list, array or class inside it stays
            // shared between the original and the copy. Unity's Instantiate copies serialized
            // struct contents deeply.
            if (t.IsValueType) return v;
            object copy = New(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }

        internal static object New(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>As Unity's serializer leaves an object: serialized strings, lists, arrays and serializable classes are never null, down to nested ones.</summary>
        internal static void FillDefaults(object o, int depth = 0)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields.Of(o.GetType()))
            {
                Type t = f.FieldType;
                if (typeof(Object).IsAssignableFrom(t) || t.IsValueType) continue;
                object v = f.GetValue(o);
                if (v == null)
                {
                    try { v = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : New(t); }
                    catch (Exception) { continue; }
                    f.SetValue(o, v);
                }
                if (v is IList list) { foreach (object e in list) if (e != null && !(e is Object) && !(e is string) && !e.GetType().IsValueType) FillDefaults(e, depth + 1); }
                else if (!(v is string)) FillDefaults(v, depth + 1);
            }
        }
    }
}
