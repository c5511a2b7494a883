// Stand-in for the engine's Instantiate: copies a hierarchy with its serialized fields. Public and
// [SerializeField] fields of simple types, vectors, colours, strings, enums, arrays and object
// references are copied (a reference into the copied hierarchy points at its copy); other fields
// start fresh, as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static GameObject Clone(GameObject source, Transform parent, bool worldPositionStays)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            var t = copy.transform;
            if (worldPositionStays)
            {
                t.localPosition = source.transform.position;
                t.localRotation = source.transform.rotation;
                t.localScale = source.transform.lossyScale;
            }
            EnginePlayer.roots.Add(t);
            copy.activeField = false;
            t.SetParent(parent, worldPositionStays);
            copy.activeField = source.activeField;
            if (copy.activeInHierarchy) EnginePlayer.Activated(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform, false) { layer = src.layer, tag = src.tag, inScene = true };
            go.activeField = src.activeField;
            var t = go.transform;
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            map[src] = go;
            map[src.transform] = t;
            foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.owner = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.children.Where(c => !c.destroyed))
                CopyTree(child.owner, t, map);
            return go;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Copyable(f.FieldType))
                        yield return f;
        }

        /// <summary>
        /// Lists and structs or [Serializable] classes from outside UnityEngine are not copied and
        /// start fresh in the clone, unlike Unity, which serializes List&lt;T&gt; fields and
        /// [Serializable] types and so carries their values over on Instantiate.
        /// </summary>
        static bool Copyable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsValueType && t.Namespace == "UnityEngine") || (t.IsArray && Copyable(t.GetElementType()));

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            object Map(object v) => v is Object o && map.TryGetValue(o, out var m) ? m : v;
            foreach (var f in SerializedFields(from.GetType()))
            {
                var v = f.GetValue(from);
                if (v is Array a)
                {
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Map(a.GetValue(i)), i);
                    v = na;
                }
                f.SetValue(to, Map(v));
            }
        }
    }
}
