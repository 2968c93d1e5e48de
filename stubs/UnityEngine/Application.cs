// Stand-in for UnityEngine.Application (Unity engine): persistentDataPath comes from GAME_DATA_DIR;
// OpenURL prints the address and Quit ends the host's loop.
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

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
}
