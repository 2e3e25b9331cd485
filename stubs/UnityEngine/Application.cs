// Stand-in for Unity's UnityEngine.Application (engine not served here): the player's paths, language and network
// state on this machine; the platform is the game's own target, Android (a mobile platform); LoadLevel goes through
// the scene stand-in.
using System;
using System.Globalization;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum SystemLanguage
    {
        Afrikaans = 0,
        Arabic = 1,
        Basque = 2,
        Belarusian = 3,
        Bulgarian = 4,
        Catalan = 5,
        Chinese = 6,
        Czech = 7,
        Danish = 8,
        Dutch = 9,
        English = 10,
        Estonian = 11,
        Faroese = 12,
        Finnish = 13,
        French = 14,
        German = 15,
        Greek = 16,
        Hebrew = 17,
        Hungarian = 18,
        Icelandic = 19,
        Indonesian = 20,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Latvian = 24,
        Lithuanian = 25,
        Norwegian = 26,
        Polish = 27,
        Portuguese = 28,
        Romanian = 29,
        Russian = 30,
        SerboCroatian = 31,
        Slovak = 32,
        Slovenian = 33,
        Spanish = 34,
        Swedish = 35,
        Thai = 36,
        Turkish = 37,
        Ukrainian = 38,
        Vietnamese = 39,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        // Unity raises logMessageReceived on the main thread only (the thread that runs the frames).
        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (!World.IsMainThread) return;
            LogCallback cb = logMessageReceived;
            if (cb == null) return;
            try
            {
                cb(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.Out.WriteLine("[Exception] in logMessageReceived: " + e);
            }
        }

        static string EnsureDir(string path)
        {
            try
            {
                Directory.CreateDirectory(path);
            }
            catch (Exception)
            {
            }
            return path.Replace('\\', '/');
        }

        static string LocalData()
        {
            string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (string.IsNullOrEmpty(local)) local = Path.Combine(Path.GetTempPath(), "local");
            return Path.Combine(local, "TankBattle");
        }

        /// <summary>
        /// When the UNITY_PERSISTENT_DATA_PATH environment variable is set, it overrides the folder
        /// here; Unity has no such override and uses the platform's own app data folder.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (!string.IsNullOrEmpty(env)) return EnsureDir(env);
                return EnsureDir(LocalData());
            }
        }

        public static string temporaryCachePath
        {
            get { return EnsureDir(Path.Combine(Path.GetTempPath(), "TankBattle", "cache")); }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\').Replace('\\', '/'); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets").Replace('\\', '/'); }
        }

        // The game is built for Android: the player it runs in reports that platform.
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>
        /// These are fixed whatever machine runs the code: never the editor, always playing, always
        /// mobile, whereas Unity reports the real runtime.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return true; } }

        /// <summary>
        /// Only eleven language codes are recognised here, with Chinese split into simplified and
        /// traditional; any other culture, Dutch or Polish for example, gives English, whereas
        /// Unity reports that language or Unknown.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                string n = c.Name;
                switch (c.TwoLetterISOLanguageName)
                {
                    case "zh":
                        if (n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") || n.EndsWith("MO")) return SystemLanguage.ChineseTraditional;
                        return SystemLanguage.ChineseSimplified;
                    case "ar": return SystemLanguage.Arabic;
                    case "ja": return SystemLanguage.Japanese;
                    case "ru": return SystemLanguage.Russian;
                    case "ko": return SystemLanguage.Korean;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "es": return SystemLanguage.Spanish;
                    case "pt": return SystemLanguage.Portuguese;
                    case "it": return SystemLanguage.Italian;
                    case "tr": return SystemLanguage.Turkish;
                    default: return SystemLanguage.English;
                }
            }
        }

        // A desktop machine: on the local network unless the host says otherwise.
        public static NetworkReachability internetReachability { get { return EngineHost.InternetReachability; } }

        /// <summary>
        /// These strings are fixed here, while Unity reads them from the build's player settings.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static string unityVersion { get { return "5.4.0f3"; } }
        public static string bundleIdentifier { get { return "com.example.tankbattle"; } }
        public static string productName { get { return "TankBattle"; } }
        public static string companyName { get { return "DefaultCompany"; } }

        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            World.SendToAll("OnApplicationQuit", null);
            EngineHost.QuitRequested = true;
        }

        /// <summary>
        /// The URL is only printed, not opened as Unity would open it.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("Application.OpenURL: " + url); }

        // ---- Unity 5.3 level API ----

        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
        public static void LoadLevelAdditive(string name) { SceneManager.LoadScene(name, LoadSceneMode.Additive); }
        public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }
        public static AsyncOperation LoadLevelAsync(int index) { return SceneManager.LoadSceneAsync(index); }
        public static string loadedLevelName { get { return Scenes.ActiveName; } }
        public static int loadedLevel { get { return Scenes.ActiveIndex; } }
        public static int levelCount { get { return Scenes.Count; } }
    }
}
