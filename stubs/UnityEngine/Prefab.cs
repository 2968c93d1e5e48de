// Part of the engine stand-in: builds prefabs from Resources/<path>.json and stands in for the
// inspector wiring. A prefab file is a tree of named objects:
//   {"name": "...", "tag": "...", "layer": 0, "active": true, "rect": true,
//    "position": [x, y, z], "scale": [x, y, z],
//    "components": [{"type": "ClassName", "fields": {"field": value}}], "children": [ ... ]}
// A reference field's value names an object inside the same prefab by its path from the root
// ("." is the root), else a resource path. A serialized reference field left unset gets a blank
// object of its type: a child object named after the field holding that component, or a blank
// asset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Prefab
    {
        const int BlankDepth = 3;

        internal static GameObject Build(JObject json)
        {
            List<(Component, JObject)> pending = new List<(Component, JObject)>();
            GameObject root = BuildNode(json, null, pending);
            foreach (var (component, fields) in pending) SetFields(component, fields, root);
            FillBlanks(root, 0);
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) GameObject.all.Remove(t.gameObject);
            return root;
        }

        static GameObject BuildNode(JObject json, Transform parent, List<(Component, JObject)> pending)
        {
            GameObject go = new GameObject((string)json["name"] ?? "GameObject", true);
            if ((bool?)json["rect"] == true) go.AddComponent<RectTransform>();
            go.tag = (string)json["tag"] ?? "Untagged";
            go.layer = (int?)json["layer"] ?? 0;
            if (json["active"] != null) go.SetActive((bool)json["active"]);
            if (json["position"] is JArray p) go.transform.localPosition = new Vector3((float)p[0], (float)p[1], p.Count > 2 ? (float)p[2] : 0f);
            if (json["scale"] is JArray s) go.transform.localScale = new Vector3((float)s[0], (float)s[1], s.Count > 2 ? (float)s[2] : 1f);
            if (parent != null) go.transform.SetParentRaw(parent);
            if (json["components"] is JArray components)
            {
                foreach (JObject c in components)
                {
                    Component component = go.AddComponent(Resources.FindType((string)c["type"]));
                    if (c["enabled"] != null && component is Behaviour b) b.SetEnabledSilently((bool)c["enabled"]);
                    if (c["fields"] is JObject fields) pending.Add((component, fields));
                }
            }
            if (json["children"] is JArray children)
            {
                foreach (JObject child in children) BuildNode(child, go.transform, pending);
            }
            return go;
        }

        static void SetFields(object target, JObject fields, GameObject root)
        {
            foreach (JProperty p in fields.Properties())
            {
                FieldInfo f = target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null)
                {
                    PropertyInfo prop = target.GetType().GetProperty(p.Name);
                    if (prop == null) throw new MissingFieldException(target.GetType().Name, p.Name);
                    prop.SetValue(target, Value(p.Value, prop.PropertyType, root));
                    continue;
                }
                f.SetValue(target, Value(p.Value, f.FieldType, root));
            }
        }

        static object Value(JToken token, Type type, GameObject root)
        {
            if (token.Type == JTokenType.Null) return null;
            if (typeof(Object).IsAssignableFrom(type)) return Reference((string)token, type, root);
            if (type.IsArray && token is JArray array)
            {
                Array result = Array.CreateInstance(type.GetElementType(), array.Count);
                for (int i = 0; i < array.Count; i++) result.SetValue(Value(array[i], type.GetElementType(), root), i);
                return result;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && token is JArray items)
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JToken item in items) list.Add(Value(item, type.GetGenericArguments()[0], root));
                return list;
            }
            if (token is JObject obj && !type.IsPrimitive && type != typeof(string) && FieldSerializer.Fields(type).Length > 0 && !type.IsValueType)
            {
                object value = Activator.CreateInstance(type, true);
                SetFields(value, obj, root);
                return value;
            }
            return token.ToObject(type);
        }

        static Object Reference(string name, Type type, GameObject root)
        {
            Transform t = name == "." ? root.transform : root.transform.Find(name);
            if (t != null) return type == typeof(GameObject) ? t.gameObject : (Object)t.GetComponent(type);
            Object loaded = Resources.Load(name, type);
            if (loaded == null) throw new ArgumentException("Prefab reference '" + name + "' found no " + type.Name);
            return loaded;
        }

        /// <summary>Builds a scene object with these components, gives its unset reference fields
        /// blank objects, then wakes it (Awake, OnEnable) as a loaded scene does.</summary>
        public static GameObject Create(string name, Transform parent, params Type[] components)
        {
            GameObject go = new GameObject(name, true);
            if (parent != null) go.transform.SetParentRaw(parent);
            foreach (Type t in components) go.AddComponent(t);
            FillBlanks(go, 0);
            go.Activate();
            return go;
        }

        /// <summary>What a component added at run time holds, as Unity's serializer leaves it: its
        /// unset serialized fields other than references get empties.</summary>
        internal static void FillEmpties(object target, int depth = 0)
        {
            foreach (FieldInfo f in FieldSerializer.Fields(target.GetType()))
            {
                if (!typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(target) == null) f.SetValue(target, Empty(f.FieldType, depth));
            }
        }

        /// <summary>Gives every unset serialized reference field in the tree a blank object of its
        /// type, as the inspector wiring that is not here would.</summary>
        static void FillBlanks(GameObject go, int depth)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                foreach (FieldInfo f in FieldSerializer.Fields(c.GetType()))
                {
                    if (!typeof(Object).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(HideInInspector))) continue;
                    if (f.GetValue(c) is Object existing && existing != null) continue;
                    Object blank = Blank(go, f.Name, f.FieldType, depth);
                    if (blank != null) f.SetValue(c, blank);
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) FillBlanks(child.gameObject, depth);
        }

        /// <summary>What Unity's serializer leaves in a field the scene does not set: an empty
        /// string, array or list, or a new serializable object.</summary>
        static object Empty(Type type, int depth)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type.IsValueType || depth >= BlankDepth || type.GetConstructor(Type.EmptyTypes) == null) return null;
            object value = Activator.CreateInstance(type);
            FillEmpties(value, depth + 1);
            return value;
        }

        static Object Blank(GameObject owner, string fieldName, Type type, int depth)
        {
            if (typeof(Asset).IsAssignableFrom(type)) return Resources.Load("blank/" + fieldName, type);
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return type.IsAbstract ? null : ScriptableObject.CreateInstance(type);
            if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Component) || type == typeof(MonoBehaviour)))
            {
                return null;
            }
            if (typeof(MonoBehaviour).IsAssignableFrom(type) && depth >= BlankDepth) return null;
            GameObject child = new GameObject(fieldName, owner.IsBuilding);
            if (owner.transform is RectTransform) child.AddComponent<RectTransform>();
            child.transform.SetParentRaw(owner.transform);
            Object result = type == typeof(GameObject) ? child : child.AddComponent(type);
            if (typeof(MonoBehaviour).IsAssignableFrom(type)) FillBlanks(child, depth + 1);
            return result;
        }
    }
}
