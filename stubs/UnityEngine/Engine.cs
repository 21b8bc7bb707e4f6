// Stands in for Unity: the engine's part that runs the game's scripts (the player loop, messages, input, GUI,
// saved settings, levels, web requests), one step at a time for the host. No rendering, no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        // The levels of this build, by number; the host fills it in.
        public static (string name, Action build)[] levels = new (string, Action)[0];
        internal static int next = -1;
        public static bool quit;
        static readonly List<(GameObject target, string message, object argument)> physics = new List<(GameObject, string, object)>();

        public static void Load(int level) => Load(levels[level].name, levels[level].build, level);

        // Takes every object out of the scene and builds the level.
        public static void Load(string name, Action build, int level = -1)
        {
            foreach (GameObject gameObject in GameObject.scene)
                gameObject.destroyed = true;
            GameObject.scene.Clear();
            GUI.drawn.Clear();
            Application.loadedLevel = level;
            Application.loadedLevelName = name;
            Console.WriteLine("-- level " + level + " loaded: " + name);
            build();
        }

        // A collision or trigger message from the host, delivered in the next step's physics.
        public static void Send(GameObject target, string message, object argument) => physics.Add((target, message, argument));

        public static void Step()
        {
            Time.time += Time.deltaTime;
            while (Scripts().Find(s => !s.started) is MonoBehaviour script)
            {
                script.started = true;
                if (Call(script, "Start", null) is IEnumerator routine)
                    script.StartCoroutine(routine);
            }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                foreach (GameObject gameObject in GameObject.scene)
                    if (gameObject.rigidbody is Rigidbody body)
                        gameObject.transform.position += body.velocity * Time.deltaTime;
                foreach (var (target, message, argument) in physics)
                    if (!target.destroyed)
                        foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
                            Call(script, message, argument);
            }
            physics.Clear();
            Each("Update");
            Each("LateUpdate");
            GUI.drawn.Clear();
            Each("OnGUI");
            GUI.pressed.Clear();
            if (next >= 0)
            {
                int level = next;
                next = -1;
                Load(level);
            }
        }

        static List<MonoBehaviour> Scripts() =>
            GameObject.scene.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Each(string message)
        {
            foreach (MonoBehaviour script in Scripts())
                if (script.started && !script.dead)
                    Call(script, message, null);
        }

        // A message method is found by name, public or private, with or without its parameter.
        static object Call(MonoBehaviour script, string message, object argument)
        {
            MethodInfo method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == message && m.GetParameters().Length < 2)
                .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            try
            {
                return method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }
    }

    public static class Time
    {
        public static float time;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// Every step is one fixed step here, so Update and FixedUpdate each run once a step; in
        /// Unity, deltaTime is the frame's time, and fixed steps run apart from frames.
        /// </summary>
        public static float deltaTime => fixedDeltaTime * timeScale;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool multiTouchEnabled;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 480 by 800 screen; in Unity, these values come from the device or window.
        /// </summary>
        public static int width = 480;
        public static int height = 800;
    }

    public static class Application
    {
        public static int loadedLevel = -1;
        public static string loadedLevelName;

        public static void LoadLevel(int index) => PlayerLoop.next = index;

        public static void LoadLevel(string name)
        {
            PlayerLoop.next = Array.FindIndex(PlayerLoop.levels, l => l.name == name);
            if (PlayerLoop.next < 0)
                Debug.Log("Level '" + name + "' couldn't be loaded: it is not in this build");
        }

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => PlayerLoop.quit = true;
    }

    // Kept in a file in the working folder, so that a later run sees them.
    public static class PlayerPrefs
    {
        public const string file = "PlayerPrefs.txt";

        static Dictionary<string, string> Read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static string Get(string key) => Read().GetValueOrDefault(key);

        /// <summary>
        /// Every set rewrites the file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        static void Set(string key, IConvertible value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString(CultureInfo.InvariantCulture);
            File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) => int.TryParse(Get(key), out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key) ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
    }

    public static class Physics
    {
        // The nearest active collider box that the ray crosses within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (GameObject gameObject in GameObject.scene)
            {
                if (!gameObject.active || !(gameObject.collider is Collider collider))
                    continue;
                // The boxes stay aligned with the world axes whatever the rotation, unlike Unity's
                // colliders, which turn with their object.
                Vector3 low = gameObject.transform.position - collider.size / 2, high = low + collider.size;
                float near = 0, far = maxDistance;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = ray.origin[axis], d = ray.direction[axis];
                    if (d == 0)
                    {
                        if (o < low[axis] || o > high[axis])
                            near = float.PositiveInfinity;
                        continue;
                    }
                    float t1 = (low[axis] - o) / d, t2 = (high[axis] - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far)
                {
                    hitInfo = new RaycastHit { collider = collider, distance = near };
                    maxDistance = near;
                }
            }
            return hitInfo.collider is Collider;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }

    // A real HTTP GET, which follows the http_proxy setting; error holds the failure.
    public class WWW
    {
        public string error;

        /// <summary>
        /// Blocks until the answer comes and keeps only error, dropping the body; Unity's WWW
        /// downloads in the background and also gives the text and bytes.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                using HttpClient client = new HttpClient();
                HttpResponseMessage answer = client.GetAsync(url).Result;
                if (!answer.IsSuccessStatusCode)
                    error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    // Each call records what it draws, so that the host can show it; the host presses buttons and sets values.
    public static class GUI
    {
        public static readonly List<(string kind, Rect rect, string text)> drawn = new List<(string, Rect, string)>();
        public static readonly List<string> pressed = new List<string>();
        public static string nextText;
        public static float? nextSlider;
        public static int? nextGrid;

        static void Draw(string kind, Rect rect, string text) => drawn.Add((kind, rect, text));

        public static void Box(Rect position, string text) => Draw("Box", position, text);
        public static void Label(Rect position, string text) => Draw("Label", position, text);
        /// <summary>
        /// The style is ignored here, unlike Unity, which draws the label with it.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Draw("Label", position, text);

        public static bool Button(Rect position, string text)
        {
            Draw("Button", position, text);
            return pressed.Remove(text);
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            text = nextText ?? text;
            nextText = null;
            text = text.Length > maxLength ? text.Substring(0, maxLength) : text;
            Draw("TextField", position, text);
            return text;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            // The value is not kept within leftValue and rightValue, unlike Unity's slider.
            value = nextSlider ?? value;
            nextSlider = null;
            Draw("HorizontalSlider", position, value.ToString(CultureInfo.InvariantCulture));
            return value;
        }

        /// <summary>
        /// xCount is ignored here; Unity lays the buttons out in rows of xCount.
        /// </summary>
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
        {
            selected = nextGrid ?? selected;
            nextGrid = null;
            Draw("SelectionGrid", position, string.Join("/", texts.Select((t, i) => i == selected ? "[" + t + "]" : t)));
            return selected;
        }
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }
}
