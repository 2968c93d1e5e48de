// Part of the engine stand-in: which fields Unity serializes, and the copy Instantiate makes of
// them (references inside the cloned tree point at the clones; serializable classes, arrays and
// lists are copied; other fields keep the new object's initial values, as in Unity).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class FieldSerializer
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        public static FieldInfo[] Fields(Type type)
        {
            if (cache.TryGetValue(type, out FieldInfo[] found)) return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Compiler-generated fields are always skipped in this stub, so auto-property
                    // backing fields marked [field: SerializeField] are not copied, though Unity
                    // serializes them.
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute))) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    if (!Serializable(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            found = list.ToArray();
            cache[type] = found;
            return found;
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsGenericType || t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace == "UnityEngine" || t.Namespace == "UnityEngine.Events";
        }

        public static void CopyFields(object source, object dest, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(source.GetType())) f.SetValue(dest, Copy(f.GetValue(source), map));
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            // Null stays null in this stub's copy; Unity keeps null only for Object references and
            // gives a null serializable-class field a new default instance in the clone.
            if (value == null) return null;
            if (value is Object o) return map != null && map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type vt = value.GetType();
            if (vt.IsPrimitive || vt.IsEnum || value is string) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(vt.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(vt);
                foreach (object item in list) copy.Add(Copy(item, map));
                return copy;
            }
            // A boxed struct is already a copy of the field's value: its fields are copied in place.
            object clone = vt.IsValueType ? value : Activator.CreateInstance(vt, true);
            CopyFields(value, clone, map);
            return clone;
        }
    }
}
