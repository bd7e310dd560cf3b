// Stand-in for the Unity engine (the engine is not rebuilt): application, scenes, web requests,
// saved settings, resources, sound, rendering, animation, cameras and OnGUI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Web;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, whereas Unity reports the size of the current screen or
        /// window.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            AsyncOperation op = new AsyncOperation(levelName);
            Host.loads.Add(op);
            return op;
        }

        /// <summary>
        /// Only prints the address, while Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }

        public static void Quit() { Console.WriteLine("Application.Quit"); }
    }

    // Climbs over a few frames; when done the scene is laid out by the host.
    public class AsyncOperation
    {
        private string level;
        public float progress;
        public bool isDone;

        internal AsyncOperation(string level) { this.level = level; }

        internal void Tick()
        {
            // Progress rises by a quarter each frame, so a load always finishes on the fourth
            // frame after the call, whatever the scene. Unity's progress follows the real loading.
            progress = Math.Min(1f, progress + 0.25f);
            if (progress < 1f) return;
            Host.loads.Remove(this);
            Console.WriteLine("Loaded level " + level);
            Host.DestroyScene();
            if (Host.SceneLoader != null) Host.SceneLoader(level);
            isDone = true;
        }
    }

    // Kept in a text file that the host names: one "type key value" line a setting.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values = new Dictionary<string, object>();
        private static string file;

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Uri.UnescapeDataString(parts[1]);
                string v = Uri.UnescapeDataString(parts[2]);
                if (parts[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                else if (parts[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                else values[key] = v;
            }
        }

        /// <summary>
        /// Writes only after Host has named a file, and only when called. Unity also writes the
        /// settings by itself when the application quits.
        /// </summary>
        public static void Save()
        {
            if (file == null) return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string type = kv.Value is int ? "i" : (kv.Value is float ? "f" : "s");
                string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(v) + "\n");
            }
            File.WriteAllText(file, sb.ToString());
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        private static T Get<T>(string key, T defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteKey(string key) { values.Remove(key); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Reads Resources/<path>.txt beside the program.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Only text assets are found here: any other type, or a missing file, gives null,
            // while Unity loads every kind of asset.
            if (systemTypeInstance != typeof(TextAsset) || !File.Exists(file)) return null;
            TextAsset asset = new TextAsset();
            asset.name = path;
            asset.text = File.ReadAllText(file);
            return asset;
        }
    }

    // A real HTTP GET, made when constructed.
    public class WWW
    {
        private static HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

        public string text = string.Empty;
        public string error;

        /// <summary>
        /// The request runs to its end inside the constructor and blocks the caller, whereas
        /// Unity's WWW returns at once and finishes in the background. An exception leaves text
        /// empty and sets error.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                HttpResponseMessage response = client.Send(new HttpRequestMessage(HttpMethod.Get, url));
                byte[] body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                text = Encoding.UTF8.GetString(body);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public static string EscapeURL(string s) { return HttpUtility.UrlEncode(s, Encoding.UTF8); }
        public static string UnEscapeURL(string s) { return HttpUtility.UrlDecode(s, Encoding.UTF8); }
        public static string UnEscapeURL(string s, Encoding e) { return HttpUtility.UrlDecode(s, e); }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// Plays nothing here, where Unity would start the clip.
        /// </summary>
        public void Play() { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class Texture2D : Object
    {
    }

    public class Material : Object
    {
        public int renderQueue = 2000;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }

    public class NavMeshAgent : Behaviour
    {
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) { return state == name; }
    }

    // Keeps the current state and the parameters; what a script sets is printed, as the
    // animation a player would see.
    public class Animator : Behaviour
    {
        private string state = string.Empty;
        private Dictionary<string, int> ints = new Dictionary<string, int>();

        public void CrossFade(string stateName, float transitionDuration)
        {
            // Takes effect at once and ignores transitionDuration, whereas Unity blends into the
            // state over that time.
            state = stateName;
            Console.WriteLine("Animator " + name + ": state " + stateName);
        }

        public void SetInteger(string name, int value)
        {
            int old;
            ints.TryGetValue(name, out old);
            ints[name] = value;
            if (value != 0 && value != old) Console.WriteLine("Animator " + this.name + ": " + name + " = " + value);
        }

        public void SetTrigger(string name)
        {
            // A trigger is only printed and never changes the state, unlike Unity, where it can
            // fire a transition.
            Console.WriteLine("Animator " + this.name + ": trigger " + name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info;
            info.state = state;
            return info;
        }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour
    {
        private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s)) { s = new AnimationState(); states[name] = s; }
                return s;
            }
        }

        /// <summary>
        /// Does nothing, while Unity fades to the named clip.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public static Camera mainCamera { get { return main; } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float scale = (Screen.height / 2f) / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            if (Math.Abs(p.z) < 1E-05f) return new Vector3(Screen.width / 2f, Screen.height / 2f, p.z);
            return new Vector3(Screen.width / 2f + p.x / p.z * scale, Screen.height / 2f + p.y / p.z * scale, p.z);
        }
    }

    public static class GUI
    {
        // The host's typed text, else the text given.
        public static string TextField(Rect position, string text)
        {
            return Host.guiText != null ? Host.guiText : text;
        }

        public static bool Button(Rect position, string text)
        {
            // True when the host pressed a button with this exact label, wherever the rect lies,
            // whereas Unity tests for a mouse click inside the rect.
            return Host.guiPressed == text;
        }

        public static void DrawTexture(Rect position, Texture2D image)
        {
            Host.Drawn.Add("DrawTexture " + position + " " + (image == null ? "null" : image.name));
        }
    }
}
