// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine): the messages
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) run on EngineLoop's frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject gameObject_;

        public GameObject gameObject => gameObject_;
        public Transform transform => gameObject_.transform;
        public override string name { get { return gameObject_.name; } set { gameObject_.name = value; } }
        public string tag { get { return gameObject_.tag; } set { gameObject_.tag = value; } }

        internal void Attach(GameObject go) { gameObject_ = go; }

        public bool CompareTag(string tag) { return gameObject_.tag == tag; }
        public T GetComponent<T>() { return gameObject_.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject_.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject_.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject_.GetComponentInChildren<T>(); }
        public Component GetComponentInChildren(Type type) { return gameObject_.GetComponentInChildren(type); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject_.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObject_.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject_.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject_.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { gameObject_.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject_.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject_.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { gameObject_.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { gameObject_.BroadcastMessage(methodName, parameter); }

        /// <summary>
        /// Destroying a Transform here destroys its whole GameObject, whereas Unity refuses to
        /// destroy a Transform component, logs an error and leaves the object in place.
        /// </summary>
        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is Transform)
            {
                gameObject_.DestroyNow();
                return;
            }
            if (this is MonoBehaviour mb && mb.awoken)
            {
                if (mb.enabled && gameObject_.activeInHierarchy) EngineLoop.Disable(mb);
                EngineLoop.Destroyed(mb);
            }
            destroyed = true;
            gameObject_.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool enabled_ = true;

        public bool isActiveAndEnabled => enabled_ && gameObject.activeInHierarchy;

        public bool enabled
        {
            get { return enabled_; }
            set
            {
                if (enabled_ == value) return;
                enabled_ = value;
                if (!(this is MonoBehaviour mb) || gameObject.IsBuilding || !gameObject.activeInHierarchy) return;
                if (value) EngineLoop.Enable(mb);
                else EngineLoop.Disable(mb);
            }
        }

        internal void SetEnabledSilently(bool value) { enabled_ = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();



        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            coroutines.Add(c);
            EngineLoop.AddCoroutine(c);
            c.Advance();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Messages.Invoke(this, methodName, value) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine(routine, methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.Runs(routine)) c.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray()) c.Stop();
        }

        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }


        public void CancelInvoke() { EngineLoop.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }

        public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }

        public bool IsInvoking() { return EngineLoop.IsInvoking(this, null); }
    }
}
