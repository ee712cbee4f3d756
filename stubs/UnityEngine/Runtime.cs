// Stand-in for Unity's runtime services: simulated Time, Debug (to standard output), PlayerPrefs
// kept in a file, Application (scene loading through Engine), Screen, Input fed by the host,
// Resources read from the Resources folder beside the program, WWW, LayerMask and the attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance()
        {
            unscaledDeltaTime = Engine.FrameTime;
            deltaTime = Engine.FrameTime * timeScale;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        /// <summary>Where the log goes (standard output, or what the host sets).</summary>
        public static Action<string> Sink = Console.WriteLine;

        public static void Log(object message) { Sink(Convert.ToString(message)); }
        public static void LogWarning(object message) { Sink("Warning: " + message); }
        public static void LogError(object message) { Sink("Error: " + message); }
    }

    public static class PlayerPrefs
    {
        static string folder = ".";
        static Dictionary<string, string> data;

        /// <summary>The folder that keeps the prefs file (the host's --prefs option).</summary>
        public static string Folder
        {
            get { return folder; }
            set { folder = value; data = null; }
        }

        static string FilePath { get { return Path.Combine(Folder, "playerprefs.json"); } }

        static Dictionary<string, string> Data
        {
            get
            {
                if (data == null)
                    data = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return data;
            }
        }

        /// <summary>
        /// Each set writes the file at once, whereas Unity writes prefs only on Save or when the
        /// application quits.
        /// </summary>
        static void Set(string key, string value) { Data[key] = value; Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }

        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }

        public static int GetInt(string key)
        {
            string v;
            return Data.TryGetValue(key, out v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : 0;
        }

        public static string GetString(string key)
        {
            string v;
            return Data.TryGetValue(key, out v) && v.StartsWith("s:") ? v.Substring(2) : string.Empty;
        }

        public static void DeleteAll() { Data.Clear(); Save(); }
    }

    public enum SystemLanguage { Spanish }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Always Spanish here, whereas Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.Spanish; } }
        public static string loadedLevelName { get { return Engine.loadedName; } }
        public static int loadedLevel { get { return Engine.Scenes.IndexOf(Engine.loadedName); } }
        public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
        public static void LoadLevel(int index) { Engine.RequestLoad(Engine.Scenes[index], false); }
        public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }

        /// <summary>Set when the game asks to quit; the host stops.</summary>
        public static bool QuitRequested;
        public static void Quit() { QuitRequested = true; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class SystemInfo
    {
        public static string deviceName { get { return Environment.MachineName; } }
    }

    public enum KeyCode { None, B, H, K, M, P, R, X, Space, Escape }

    public struct Touch { }

    public static class Input
    {
        static bool down, held, up, wasHeld;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysThisFrame = new HashSet<KeyCode>();
        static GameObject pressedOn;

        /// <summary>The object under the finger, as the host names it.</summary>
        public static GameObject Pointer { get; private set; }
        public static Vector3 mousePosition { get; private set; }

        /// <summary>Host: the finger moves over an object (its point on the screen).</summary>
        public static void PointAt(GameObject target)
        {
            Pointer = target;
            Camera cam = Camera.main;
            mousePosition = target != null && cam != null ? cam.WorldToScreenPoint(target.transform.position) : Vector3.zero;
        }

        /// <summary>Host: the finger is down (true) or up (false) from the next frame on.</summary>
        public static void SetFinger(bool isDown) { held = isDown; }

        /// <summary>Host: a key goes down in the next frame.</summary>
        public static void PressKey(KeyCode k) { keys.Add(k); }

        internal static void BeginFrame()
        {
            down = held && !wasHeld;
            up = !held && wasHeld;
            wasHeld = held;
            keysThisFrame.Clear();
            keysThisFrame.UnionWith(keys);
            keys.Clear();
            GameObject target = Pointer != null && Pointer.activeInHierarchy && Physics.Pickable(Pointer, ~0) ? Pointer : null;
            if (down)
            {
                pressedOn = target;
                if (target != null) Engine.Send(target, "OnMouseDown", null, false);
            }
            if (up)
            {
                if (pressedOn != null && pressedOn.activeInHierarchy)
                {
                    Engine.Send(pressedOn, "OnMouseUp", null, false);
                    if (pressedOn == target) Engine.Send(pressedOn, "OnMouseUpAsButton", null, false);
                }
                // A UI button's onClick runs when the finger is released over it, wherever the
                // press began. A Unity button needs both the press and the release on it.
                if (Pointer != null && Pointer.activeInHierarchy)
                {
                    UI.Button b = Pointer.GetComponent<UI.Button>();
                    if (b != null && b.enabled && b.interactable)
                    {
                        try { b.onClick.Invoke(); }
                        catch (Exception e) { Engine.LogException(e); }
                    }
                }
                pressedOn = null;
            }
        }

        public static bool GetKeyDown(KeyCode key) { return keysThisFrame.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        /// <summary>
        /// This is false on the frame the press begins, whereas Unity's GetMouseButton is already
        /// true on that frame.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held && !down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetButtonDown(string name) { return name == "Fire1" && down; }
        public static bool GetButtonUp(string name) { return name == "Fire1" && up; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>The Resources folder, copied beside the program by the build.</summary>
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(TextAsset)); }

        /// <summary>
        /// The type argument is ignored: a .json or .txt file gives a TextAsset, and any other file
        /// gives a 1×1 Texture2D. Unity returns only an asset of the asked type.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Folder, path));
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                if (f.EndsWith(".json") || f.EndsWith(".txt"))
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f) };
                return new Texture2D(1, 1) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }

    /// <summary>The engine's web loader. Nothing is fetched from outside this machine: images are art,
    /// and art is not rebuilt, so what arrives, without error, is a blank texture named after the address.</summary>
    public class WWW : IDisposable
    {
        public readonly string url;
        public WWW(string url) { this.url = url; }
        public string error { get { return null; } }
        public Texture2D texture { get { return new Texture2D(1, 1) { name = url }; } }
        public void LoadImageIntoTexture(Texture2D tex) { tex.name = url; }
        public void Dispose() { }
        public override string ToString() { return url; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct LayerMask
    {
        /// <summary>The layer names the project settings define (the host fills the user layers).</summary>
        public static readonly string[] Names = new string[32];

        public static int NameToLayer(string layerName) { return Array.IndexOf(Names, layerName); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine
{
    /// <summary>Unity's ICMP ping. This machine reaches no outside address, so a ping never answers.</summary>
    public sealed class Ping
    {
        public Ping(string address) { }
        public bool isDone { get { return false; } }
        public int time { get { return -1; } }
    }
}
