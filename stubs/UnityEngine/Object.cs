// Stand-in for UnityEngine.Object (Unity engine): the base of every engine object. A destroyed
// object compares equal to null; Instantiate clones a hierarchy and points references inside it
// at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        readonly int instanceId = nextId++;
        string name_;
        internal bool destroyed;

        public virtual string name { get { return name_; } set { name_ = value; } }


        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override int GetHashCode() { return instanceId; }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a)) return IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineLoop.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            // allowDestroyingAssets is ignored and the object is always destroyed, whereas Unity
            // refuses to destroy an asset unless that argument is true.
            obj.DestroyNow();
        }

        internal virtual void DestroyNow() { destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in GameObject.all)
            {
                if (!go.activeInHierarchy) continue;
                if (type == typeof(GameObject)) return go;
                Component c = go.GetComponent(type);
                if (c != null && (!(c is Behaviour b) || b.enabled)) return c;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (GameObject go in GameObject.all)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.GetComponents<Component>())
                {
                    // Only components are gathered, so FindObjectsOfType<GameObject>() returns an
                    // empty array in this stub, while Unity returns the active GameObjects.
                    if (c is T t) list.Add(t);
                }
            }
            return list.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false); }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T clone = (T)Clone(original, parent, false);
            Transform t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return clone;
        }

        public static Object Instantiate(Object original) { return Clone(original, null, false); }

        static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                FieldSerializer.CopyFields(original, copy, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = sourceGo.CloneTree(map, parent, worldPositionStays);
            clone.name = sourceGo.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform)) FieldSerializer.CopyFields(c, pair.Value, map);
            }
            clone.Activate();
            return map[original];
        }
    }

}
