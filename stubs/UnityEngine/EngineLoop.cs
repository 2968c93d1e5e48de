// Part of the engine stand-in: Unity's player loop, driven by the host or a test. One Step runs
// one frame with a fixed simulated Time.deltaTime of Time.timeScale / Application.targetFrameRate:
// pending scene loads, pending Starts, Update, coroutines, Invokes, tweens, animation, LateUpdate,
// end-of-frame coroutines, then queued destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

        class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public float repeat;
        }

        /// <summary>Steps the plug-ins that run on the frame loop (tweens, then animation).</summary>
        public static event Action TweenUpdate;
        public static event Action AnimationUpdate;
        /// <summary>Raised by Reset so that plug-in stand-ins drop their static state.</summary>
        public static event Action Resetting;

        internal static bool InEndOfFrame { get; private set; }
        public static bool QuitRequested { get; internal set; }

        /// <summary>Frames that run at the frame rate in force, for the given simulated seconds.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            int guard = 0;
            while (Time.time < end - 1e-5f && guard++ < 1000000)
            {
                if (Time.timeScale <= 0f) { Frames(Mathf.CeilToInt(seconds * Time.FrameRate)); return; }
                Step();
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Step();
        }

        public static void Step()
        {
            Time.Advance();
            SceneManager.ProcessPending();
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && Live(mb))
                {
                    mb.started = true;
                    if (Messages.Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
            }
            // No FixedUpdate or physics step runs in this frame, unlike Unity's player loop, which
            // runs them ahead of Update.
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.started && Live(mb)) Messages.Call(mb, "Update");
            foreach (Coroutine c in running.ToArray()) if (c.ReadyInFrame()) c.Advance();
            RunInvokes();
            TweenUpdate?.Invoke();
            AnimationUpdate?.Invoke();
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.started && Live(mb)) Messages.Call(mb, "LateUpdate");
            InEndOfFrame = true;
            foreach (Coroutine c in running.ToArray()) if (c.ReadyAtEndOfFrame()) c.Advance();
            InEndOfFrame = false;
            foreach (var d in destroys.ToArray())
            {
                if (d.time > Time.time + 1e-5f) continue;
                destroys.Remove(d);
                d.target.DestroyNow();
            }
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        /// <summary>Drops every object, coroutine and plug-in state: a fresh start for a test.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray()) if (go.transform.parent == null) go.DestroyNow();
            GameObject.all.Clear();
            behaviours.Clear();
            running.Clear();
            destroys.Clear();
            invokes.Clear();
            QuitRequested = false;
            Time.ResetClock();
            Application.targetFrameRate = -1;
            PlayerPrefs.Reload();
            Resources.ClearCache();
            SceneManager.ResetScenes();
            Resetting?.Invoke();
        }

        internal static void Awaken(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.awoken) return;
            mb.awoken = true;
            behaviours.Add(mb);
            Messages.Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Messages.Call(mb, "OnEnable");
        }

        internal static void ActivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed || !go.activeInHierarchy) continue;
                if (!mb.awoken) Awaken(mb);
                else if (mb.enabled) Enable(mb);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) ActivateTree(child.gameObject);
            }
        }

        internal static void DeactivateTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) DeactivateTree(child.gameObject);
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                {
                    mb.StopAllCoroutines();
                    if (mb.enabled) Disable(mb);
                }
            }
        }

        internal static void Enable(MonoBehaviour mb) { Messages.Call(mb, "OnEnable"); }

        internal static void Disable(MonoBehaviour mb) { Messages.Call(mb, "OnDisable"); }

        /// <summary>OnDestroy, then the behaviour leaves the loop.</summary>
        internal static void Destroyed(MonoBehaviour mb)
        {
            Messages.Call(mb, "OnDestroy");
            behaviours.Remove(mb);
            mb.StopAllCoroutines();
            CancelInvoke(mb, null);
        }

        internal static void AddCoroutine(Coroutine c) { running.Add(c); }

        internal static void RemoveCoroutine(Coroutine c) { running.Remove(c); }

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroys.Add((obj, Time.time + delay));
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(e => e.target == (object)target && (method == null || e.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Exists(e => e.target == (object)target && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.time > Time.time + 1e-5f || !invokes.Contains(e)) continue;
                if (e.target.destroyed)
                {
                    invokes.Remove(e);
                    continue;
                }
                if (e.repeat > 0f) e.time += e.repeat;
                else invokes.Remove(e);
                if (e.target.gameObject.activeInHierarchy) Messages.Invoke(e.target, e.method, null);
            }
        }
    }
}
