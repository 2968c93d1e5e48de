// Part of the engine stand-in: finds and calls the messages Unity sends by name (Awake, Start,
// Update, OnEnable, SendMessage targets, Invoke, StartCoroutine by name). An exception thrown by a
// message is logged, as Unity does, and the caller goes on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static MethodInfo[] Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
                }
            }
            found = list.ToArray();
            cache[(type, name)] = found;
            return found;
        }

        public static bool Has(MonoBehaviour target, string name) { return Find(target.GetType(), name).Length > 0; }

        /// <summary>Calls a message with no argument; what it returns (an IEnumerator for a
        /// coroutine Start) is handed back.</summary>
        public static object Call(MonoBehaviour target, string name)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            foreach (MethodInfo m in methods) if (m.GetParameters().Length == 0) return Run(target, m, null);
            return null;
        }

        public static object Invoke(MonoBehaviour target, string name, object value)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            MethodInfo chosen = null;
            foreach (MethodInfo m in methods)
            {
                int count = m.GetParameters().Length;
                if ((value == null && count == 0) || (value != null && count == 1)) chosen = m;
            }
            if (chosen == null && methods.Length > 0) chosen = methods[0];
            if (chosen == null) return null;
            return Run(target, chosen, chosen.GetParameters().Length == 1 ? new object[] { value } : null);
        }

        public static bool Send(MonoBehaviour target, string name, object value)
        {
            if (Find(target.GetType(), name).Length == 0) return false;
            Invoke(target, name, value);
            return true;
        }

        static object Run(MonoBehaviour target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }
}
