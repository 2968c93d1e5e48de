// Stand-in for UnityEngine.SceneManagement (Unity engine). Scenes are built by code: the host
// registers a builder for each scene index. A load destroys what is not DontDestroyOnLoad, drops
// the loaded assets (a later Resources.Load reads them afresh), runs the builder and raises
// sceneLoaded; LoadScene happens at the start of the next frame, and LoadSceneAsync a few frames
// after it is asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, (string name, Action build)> builders = new Dictionary<int, (string, Action)>();
        static readonly List<(int index, AsyncOperation op, int delay)> pending = new List<(int, AsyncOperation, int)>();
        static Scene active = new Scene { buildIndex = -1, name = "" };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Stand-in addition: the host tells how the scene with this index is built.</summary>
        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            builders[buildIndex] = (name, build);
        }

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex) { Queue(sceneBuildIndex, 0); }

        public static void LoadScene(string sceneName) { LoadScene(IndexOf(sceneName)); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Queue(sceneBuildIndex, 3); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(IndexOf(sceneName)); }

        static int IndexOf(string sceneName)
        {
            foreach (var pair in builders) if (pair.Value.name == sceneName) return pair.Key;
            throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded");
        }

        static AsyncOperation Queue(int index, int delay)
        {
            if (!builders.ContainsKey(index)) throw new ArgumentException("Scene with build index " + index + " couldn't be loaded");
            AsyncOperation op = new AsyncOperation();
            pending.Add((index, op, delay));
            return op;
        }

        /// <summary>Loads a scene now, as the host does for the first one.</summary>
        public static void LoadNow(int index)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.transform.parent == null && !go.dontDestroyOnLoad) go.DestroyNow();
            }
            Resources.ClearCache();
            active = new Scene { buildIndex = index, name = builders[index].name };
            builders[index].build();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void ProcessPending()
        {
            for (int i = 0; i < pending.Count; i++)
            {
                var p = pending[i];
                if (p.delay > 0)
                {
                    p.op.progress = Mathf.Min(0.9f, p.op.progress + 0.3f);
                    pending[i] = (p.index, p.op, p.delay - 1);
                    continue;
                }
                if (!p.op.allowSceneActivation) continue;
                pending.RemoveAt(i);
                LoadNow(p.index);
                p.op.Complete();
                return;
            }
        }

        internal static void ResetScenes()
        {
            pending.Clear();
            active = new Scene { buildIndex = -1, name = "" };
            sceneLoaded = null;
        }
    }
}
