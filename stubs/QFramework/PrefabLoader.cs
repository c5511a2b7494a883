// Part of the QFramework replacement's ResLoader: builds a prefab asset (never run itself; UIKit and
// Instantiate copy it into the scene) from a plain JSON file under Assets/Prefabs/. Each object has
// its name, active flag, tag, local position, rotation and scale, components and their serialized
// field values; a field that holds an object or component names it by its path in the prefab.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Object = UnityEngine.Object;

namespace QFramework
{
    internal static class PrefabLoader
    {
        public static GameObject Load(string json)
        {
            using var doc = JsonDocument.Parse(json);
            var fields = new List<(Component, JsonElement)>();
            var root = Build(doc.RootElement, null, fields);
            foreach (var (c, f) in fields)
                foreach (var p in f.EnumerateObject()) Set(c, p.Name, p.Value, root);
            return root;
        }

        static Vector3 Vec(JsonElement e) { var a = e.EnumerateArray().Select(x => x.GetSingle()).ToArray(); return new Vector3(a[0], a[1], a.Length > 2 ? a[2] : 0); }

        static GameObject Build(JsonElement e, Transform parent, List<(Component, JsonElement)> fields)
        {
            var go = new GameObject(e.GetProperty("name").GetString(), true, false);
            if (e.TryGetProperty("active", out var v)) go.activeField = v.GetBoolean();
            if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
            var t = go.transform;
            if (e.TryGetProperty("pos", out v)) t.localPosition = Vec(v);
            if (e.TryGetProperty("rot", out v)) t.localEulerAngles = Vec(v);
            if (e.TryGetProperty("scale", out v)) t.localScale = Vec(v);
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            if (e.TryGetProperty("components", out v))
                foreach (var c in v.EnumerateArray())
                {
                    var comp = go.AddComponent(FindType(c.GetProperty("type").GetString()));
                    if (c.TryGetProperty("fields", out var f)) fields.Add((comp, f));
                }
            if (e.TryGetProperty("children", out v))
                foreach (var c in v.EnumerateArray()) Build(c, t, fields);
            return go;
        }

        static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException x) { return x.Types.Where(t => t != null); } })
                .Where(t => typeof(Component).IsAssignableFrom(t))
                .FirstOrDefault(t => t.FullName == name || t.Name == name) ?? throw new ArgumentException("prefab: no component type " + name);

        static void Set(Component c, string name, JsonElement value, GameObject root)
        {
            var field = Cloner.SerializedFields(c.GetType()).FirstOrDefault(f => f.Name == name);
            if (field != null) { field.SetValue(c, Value(field.FieldType, value, root)); return; }
            var prop = c.GetType().GetProperty(name) ?? throw new ArgumentException($"prefab: {c.GetType().Name} has no field {name}");
            prop.SetValue(c, Value(prop.PropertyType, value, root));
        }

        static object Value(Type type, JsonElement v, GameObject root)
        {
            if (type.IsArray)
            {
                var items = v.EnumerateArray().ToList();
                var a = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(Value(type.GetElementType(), items[i], root), i);
                return a;
            }
            if (type == typeof(Sprite)) return new Sprite(v.GetString());
            if (typeof(Object).IsAssignableFrom(type))
            {
                var path = v.GetString();
                var t = path == "" ? root.transform : root.transform.Find(path) ?? throw new ArgumentException("prefab: no object at " + path);
                return type == typeof(GameObject) ? t.gameObject : (object)t.gameObject.GetComponent(type) ?? throw new ArgumentException($"prefab: no {type.Name} at {path}");
            }
            if (type == typeof(Vector3)) return Vec(v);
            if (type == typeof(Vector2)) { var p = Vec(v); return new Vector2(p.x, p.y); }
            if (type == typeof(Color)) { var a = v.EnumerateArray().Select(x => x.GetSingle()).ToArray(); return new Color(a[0], a[1], a[2], a.Length > 3 ? a[3] : 1); }
            if (type.IsEnum) return Enum.Parse(type, v.ToString());
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            return Convert.ChangeType(v.GetDouble(), type);
        }
    }
}
