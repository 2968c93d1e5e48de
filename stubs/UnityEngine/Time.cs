// Stand-in for UnityEngine.Time and Application (Unity engine): simulated time stepped by
// EngineLoop, never the wall clock; persistentDataPath comes from GAME_DATA_DIR.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static int FrameRate => Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;

        internal static void Advance()
        {
            unscaledDeltaTime = 1f / FrameRate;
            deltaTime = unscaledDeltaTime * timeScale;
            unscaledTime += unscaledDeltaTime;
            time += deltaTime;
            frameCount++;
        }


        internal static void ResetClock()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }


    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fighter-game");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>The page is not opened on this machine; its address is printed.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("[OpenURL] " + url);
            LastOpenedURL = url;
        }

        /// <summary>Stand-in addition: the last address OpenURL printed.</summary>
        public static string LastOpenedURL { get; private set; }

        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            EngineLoop.QuitRequested = true;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }


    public static class Debug
    {

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? "" : "[" + type + "] ";
            Console.WriteLine(prefix + text);
            Application.RaiseLog(text, (message as Exception)?.StackTrace ?? "", type);
        }
    }
}
