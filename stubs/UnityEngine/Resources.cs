// Stand-in for UnityEngine.Resources, ScriptableObject and the art asset types (Unity engine).
// Load reads Resources/<path>.json beside the build: a ScriptableObject (its "class" key names the
// class; a reference field names a resource by its path) or a prefab (see Prefab.cs). Art
// (sprites, textures, materials, audio clips, fonts) is a blank placeholder named after its path;
// no art files exist. Loads are cached until a scene load, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Resolves a resource path: art types give a blank placeholder cached per type and path
    /// without touching disk, unlike Unity, which loads the real asset or gives null; other paths
    /// parse a JSON file into a ScriptableObject or prefab, cached by path until ClearCache.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>The folder the Resources files are read from (beside the build output).</summary>
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void ClearCache() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (typeof(Asset).IsAssignableFrom(systemTypeInstance))
            {
                string key = systemTypeInstance.Name + ":" + path;
                if (!cache.TryGetValue(key, out Object art))
                {
                    art = (Object)Activator.CreateInstance(systemTypeInstance, true);
                    art.name = Path.GetFileName(path);
                    cache[key] = art;
                }
                return art;
            }
            if (!cache.TryGetValue(path, out Object loaded))
            {
                string file = Path.Combine(Root, path + ".json");
                if (!File.Exists(file)) return null;
                JObject json = JObject.Parse(File.ReadAllText(file));
                loaded = json["class"] != null ? LoadScriptable(json, path) : Prefab.Build(json);
                cache[path] = loaded;
            }
            if (loaded is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
            return systemTypeInstance.IsInstanceOfType(loaded) ? loaded : null;
        }

        static Object LoadScriptable(JObject json, string path)
        {
            Type type = FindType((string)json["class"]);
            ScriptableObject so = ScriptableObject.CreateInstance(type);
            json.Remove("class");
            JsonConvert.PopulateObject(json.ToString(), so, new JsonSerializerSettings { Converters = { new ReferenceConverter() } });
            so.name = Path.GetFileName(path);
            return so;
        }

        /// <summary>A ScriptableObject's reference field (a prefab, an art asset, another
        /// ScriptableObject) names a resource by its path, as a prefab's does.</summary>
        class ReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }

            public override bool CanWrite => false;

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                string name = (string)reader.Value;
                Object loaded = Load(name, objectType);
                if (loaded == null) throw new ArgumentException("Reference '" + name + "' found no " + objectType.Name);
                return loaded;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }
        }

        /// <summary>Finds a game or plug-in class by its name (or full name).</summary>
        public static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (Type t in all)
                {
                    if (t != null && (t.FullName == name || t.Name == name) && !t.IsGenericTypeDefinition)
                    {
                        types[name] = t;
                        return t;
                    }
                }
            }
            throw new TypeLoadException("No class named " + name);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            // The operation is complete at once here, unlike Unity, where unloading completes
            // asynchronously.
            op.Complete();
            return op;
        }

        /// <summary>
        /// Does nothing here, unlike Unity, which frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = type.Name;
            return so;
        }
    }

    /// <summary>Base of the blank art placeholders.</summary>
    public abstract class Asset : Object { }

    public class Texture : Asset
    {
        /// <summary>
        /// Always zero here, unlike Unity, which gives the texture's pixel size.
        /// </summary>
        public int width => 0;
        public int height => 0;
    }

    public class Texture2D : Texture { }

    public class Sprite : Asset
    {
        public Texture2D texture { get; } = new Texture2D();
        public Rect rect => new Rect(0f, 0f, 0f, 0f);
    }

    public class Material : Asset
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Vector2 m_Scale = Vector2.one;
        [SerializeField] Vector2 m_Offset;

        public Color color { get { return m_Color; } set { m_Color = value; } }
        public Vector2 mainTextureScale { get { return m_Scale; } set { m_Scale = value; } }
        public Vector2 mainTextureOffset { get { return m_Offset; } set { m_Offset = value; } }
        /// <summary>
        /// Only "_MainTex" is kept here, while Unity sets the offset of any named texture property;
        /// SetFloat ignores its value.
        /// </summary>
        public void SetTextureOffset(string name, Vector2 value) { if (name == "_MainTex") mainTextureOffset = value; }
        public void SetFloat(string property, float value) { }
    }

    public class Font : Asset { }

    public class AudioClip : Asset
    {
        /// <summary>
        /// Fixed at one second here, unlike Unity, which gives the clip's real duration.
        /// </summary>
        public float length => 1f;
    }
}
