// Stand-in for Unity's static services the scripts in src/ call: Time, Input, Screen, PlayerPrefs
// (in memory) and Application. The host sets time, input and platform; the OS and page calls
// (OpenURL, Quit, and on a web player ExternalEval and ExternalCall) print a line, as there is no
// browser or shell here.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, IPhonePlayer, Android }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly List<Touch> touches = new List<Touch>();

        /// <summary>
        /// An unknown key name gives false in this stub, where Unity throws an ArgumentException
        /// for a key name it does not know.
        /// </summary>
        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => down.Contains(name);
        /// <summary>
        /// An axis missing from the dictionary reads as 0 in this stub, while Unity throws an
        /// ArgumentException for an axis that is not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; }
        public static bool isMobilePlatform => platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android;
        static bool isWebPlayer => platform == RuntimePlatform.OSXWebPlayer || platform == RuntimePlatform.WindowsWebPlayer;
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(string name) => Host.pendingLoad = new AsyncOperation(name);
        public static AsyncOperation LoadLevelAsync(string levelName) => Host.pendingLoad = new AsyncOperation(levelName);

        public static void Quit()
        {
            Host.Print("Quit");
            Host.QuitRequested = true;
        }
        public static void OpenURL(string url) => Host.Print("OpenURL " + url);

        // Only a web player has a page to call.
        public static void ExternalEval(string script)
        {
            if (isWebPlayer) Host.Print("ExternalEval " + script);
        }
        public static void ExternalCall(string functionName, params object[] args)
        {
            if (isWebPlayer) Host.Print("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
        }
    }
}
