// Stand-in for UnityEngine.GameObject (Unity engine): components, active state, tags, layers,
// lookups and messages.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        bool activeSelf_ = true;
        bool building;

        public Transform transform { get; private set; }
        /// <summary>
        /// Any string can be set as a tag in this stub, while Unity throws for a tag that is not
        /// defined in the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public GameObject gameObject => this;
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => !destroyed && activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Every object reports the active scene in this stub, whereas Unity gives the scene the
        /// object actually belongs to.
        /// </summary>
        public Scene scene => SceneManager.GetActiveScene();

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
            Activate();
        }

        internal GameObject(string name, bool building)
        {
            this.name = name;
            this.building = building;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == transform.GetType()) return transform;
                Transform replacement = (Transform)Activator.CreateInstance(type, true);
                replacement.Attach(this);
                transform.MoveTo(replacement);
                components[0] = replacement;
                transform = replacement;
                return replacement;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            if (c is MonoBehaviour) Prefab.FillEmpties(c);
            if (!building && activeInHierarchy && c is Behaviour b) EngineLoop.Awaken(b);
            return c;
        }

        internal bool IsBuilding => building;

        /// <summary>Ends the building of a tree made by a prefab or a clone: Awake and OnEnable run
        /// for what is active, as when Unity instantiates it.</summary>
        internal void Activate()
        {
            SetBuilding(false);
            if (activeInHierarchy) EngineLoop.ActivateTree(this);
        }

        void SetBuilding(bool value)
        {
            building = value;
            foreach (Transform child in transform.children) child.gameObject.SetBuilding(value);
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map, Transform parent, bool worldPositionStays)
        {
            GameObject clone = new GameObject(name, true) { tag = tag, layer = layer, activeSelf_ = activeSelf_ };
            map[this] = clone;
            for (int i = 0; i < components.Count; i++)
            {
                Component source = components[i];
                Component copy;
                if (i == 0)
                {
                    copy = clone.AddComponent(source.GetType());
                }
                else
                {
                    copy = (Component)Activator.CreateInstance(source.GetType(), true);
                    copy.Attach(clone);
                    clone.components.Add(copy);
                }
                if (source is Behaviour sb) ((Behaviour)copy).SetEnabledSilently(sb.enabled);
                map[source] = copy;
            }
            clone.transform.CopyLocal(transform);
            if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
            foreach (Transform child in transform.children.ToArray())
            {
                GameObject c = child.gameObject.CloneTree(map, null, false);
                c.transform.SetParentRaw(clone.transform);
            }
            return clone;
        }

        public void SetActive(bool value)
        {
            if (activeSelf_ == value || destroyed) return;
            bool wasActive = activeInHierarchy;
            activeSelf_ = value;
            if (building) return;
            bool isActive = activeInHierarchy;
            if (!wasActive && isActive) EngineLoop.ActivateTree(this);
            else if (wasActive && !isActive) EngineLoop.DeactivateTree(this);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public Component GetComponentInChildren(Type type)
        {
            foreach (Component c in GetComponentsInChildren<Component>()) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(list, includeInactive);
        }

        public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed) received |= Messages.Send(mb, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            // The options only reach the children, so no error is ever logged when nothing in the
            // tree receives the message, whereas Unity logs one under RequireReceiver.
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.BroadcastMessage(methodName, parameter, options);
        }

        public static GameObject Find(string name)
        {
            // The name is compared whole here, so a name containing '/' matches only an object
            // named exactly that; Unity reads such a name as a path down the hierarchy.
            foreach (GameObject go in all) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            foreach (GameObject go in all) if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) EngineLoop.DeactivateTree(this);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken) EngineLoop.Destroyed(mb);
                c.destroyed = true;
            }
            if (transform.parent != null) transform.parent.children.Remove(transform);
            destroyed = true;
            all.Remove(this);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
