// Stand-in for UnityEngine.Application, PlayerPrefs, Time, Input, Debug, AsyncOperation, SceneManagement.SceneManager
// and Events.UnityEvent. Output goes to stdout; time, keys and scenes come from PlayerLoop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static string dataPath { get; internal set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
        public static int targetFrameRate { get; set; } = -1;
        public static void Quit() { PlayerLoop.Quit(); }
        public static void CancelQuit() { PlayerLoop.quitCancelled = true; }
        public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
    }

    // Kept as key=value lines in PlayerPrefs.txt under Application.dataPath.
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.dataPath, "PlayerPrefs.txt");
        static Dictionary<string, string> Read() => !File.Exists(FilePath) ? new Dictionary<string, string>() :
            File.ReadAllLines(FilePath).Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);

        /// <summary>
        /// Each SetInt rereads and rewrites the whole file at once in this stub, whereas Unity
        /// keeps values in memory until PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> all = Read();
            all[key] = value.ToString();
            Directory.CreateDirectory(Application.dataPath);
            File.WriteAllLines(FilePath, all.Select(p => p.Key + "=" + p.Value));
        }
        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out string v) && int.TryParse(v, out int n) ? n : defaultValue;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static Vector3? pendingClick;
        static bool mouseDown;

        public static bool GetKey(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Both calls are true only in the frame after a key is queued, because EndFrame clears the
        /// set; in Unity, GetKey stays true for every frame the key is held, and only GetKeyDown is
        /// limited to the press frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static Vector3 mousePosition { get; private set; }

        internal static void BeginFrame()
        {
            down.UnionWith(pending);
            pending.Clear();
            mouseDown = pendingClick.HasValue;
            if (mouseDown) mousePosition = pendingClick.Value;
            pendingClick = null;
        }
        internal static void EndFrame() { down.Clear(); mouseDown = false; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
        public static void LogError(object message) { Console.WriteLine(message ?? "Null"); }
        public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
        public static void LogException(Exception exception)
        {
            string[] stack = (exception.StackTrace ?? "").Split('\n');
            Console.WriteLine(exception.GetType().FullName + ": " + exception.Message + "\n"
                + string.Join("\n", stack.TakeWhile(l => !l.Contains("System.Reflection.") && !l.Contains("(wrapper ") && !l.Contains("UnityEngine.PlayerLoop"))));
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene switches at the end of the first frame in which activation is allowed.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            PlayerLoop.LoadSceneAsync(sceneName, op);
            return op;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        event UnityAction listeners;
        public void AddListener(UnityAction call) { listeners += call; }
        public void Invoke() { listeners?.Invoke(); }
    }
}

// The game imports these two namespaces and uses nothing from them.
namespace UnityEngine.UI { static class Unused { } }
namespace UnityEngine.EventSystems { static class Unused { } }
