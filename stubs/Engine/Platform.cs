// Stand-in for the Unity player platform (UnityEngine): PlayerPrefs, Application, Screen, Input,
// Camera, Event, Resources, WWW, scenes, audio, textures, sprites and 2D colliders. Things the
// player would show or do outside the game (URLs, sounds, quitting) are reported to the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // What the engine reports to the host: one line per event, read and cleared by the host.
    public static class PlayerReport
    {
        public static readonly List<string> Lines = new List<string>();
        public static void Add(string line) => Lines.Add(line);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != Application.persistentDataPath)
                {
                    loadedFrom = Application.persistentDataPath;
                    values.Clear();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0) values[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
                        }
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every set rewrites the whole file at once. Unity keeps changes in memory until Save
            // or quit.
            File.WriteAllLines(FilePath, values.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) =>
            Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = ".";
        public static string dataPath { get; set; } = ".";
        public static bool quitRequested;

        static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage>
        {
            ["en"] = SystemLanguage.English, ["fr"] = SystemLanguage.French, ["es"] = SystemLanguage.Spanish,
            ["pt"] = SystemLanguage.Portuguese, ["ru"] = SystemLanguage.Russian, ["ar"] = SystemLanguage.Arabic,
            ["de"] = SystemLanguage.German, ["ja"] = SystemLanguage.Japanese, ["tr"] = SystemLanguage.Turkish,
            ["ko"] = SystemLanguage.Korean, ["it"] = SystemLanguage.Italian, ["id"] = SystemLanguage.Indonesian,
            ["pl"] = SystemLanguage.Polish, ["th"] = SystemLanguage.Thai, ["vi"] = SystemLanguage.Vietnamese,
            ["nl"] = SystemLanguage.Dutch, ["el"] = SystemLanguage.Greek, ["cs"] = SystemLanguage.Czech,
            ["bg"] = SystemLanguage.Bulgarian, ["sk"] = SystemLanguage.Slovak, ["hu"] = SystemLanguage.Hungarian,
            ["zh_cn"] = SystemLanguage.ChineseSimplified, ["zh_tw"] = SystemLanguage.ChineseTraditional, ["zh"] = SystemLanguage.Chinese,
            ["af"] = SystemLanguage.Afrikaans, ["eu"] = SystemLanguage.Basque, ["be"] = SystemLanguage.Belarusian,
            ["ca"] = SystemLanguage.Catalan, ["da"] = SystemLanguage.Danish, ["et"] = SystemLanguage.Estonian,
            ["fo"] = SystemLanguage.Faroese, ["fi"] = SystemLanguage.Finnish, ["he"] = SystemLanguage.Hebrew,
            ["is"] = SystemLanguage.Icelandic, ["lv"] = SystemLanguage.Latvian, ["lt"] = SystemLanguage.Lithuanian,
            ["nb"] = SystemLanguage.Norwegian, ["nn"] = SystemLanguage.Norwegian, ["no"] = SystemLanguage.Norwegian,
            ["ro"] = SystemLanguage.Romanian, ["sh"] = SystemLanguage.SerboCroatian, ["sr"] = SystemLanguage.SerboCroatian,
            ["hr"] = SystemLanguage.SerboCroatian, ["bs"] = SystemLanguage.SerboCroatian, ["sl"] = SystemLanguage.Slovenian,
            ["sv"] = SystemLanguage.Swedish, ["uk"] = SystemLanguage.Ukrainian,
        };

        // The device language, from LANG (fr_FR is French); unset, C or POSIX is English.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('.')[0].ToLowerInvariant();
                if (lang == "" || lang == "c" || lang == "posix") return SystemLanguage.English;
                if (languages.TryGetValue(lang, out SystemLanguage l) || languages.TryGetValue(lang.Split('_')[0], out l)) return l;
                return SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url) => PlayerReport.Add("url " + url);

        public static void Quit()
        {
            quitRequested = true;
            PlayerReport.Add("quit");
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These values are fixed at 1920 by 1080 whatever the window. Unity reports the real
        /// screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static readonly List<Touch> touches = new List<Touch>();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
    }

    public class Camera : Behaviour
    {
        // Orthographic, at the origin, size 5: the screen's height spans 10 world units.
        public static Camera main { get; } = new Camera();
        public float orthographicSize = 5;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            // The camera's position is ignored and z is always 0. Unity works from the camera's
            // transform and returns its z plus p.z.
            return new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, 0);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return new Vector3(p.x / unit + Screen.width / 2f, p.y / unit + Screen.height / 2f, 0);
        }
    }

    public class Event
    {
        public static Event current { get; set; }
        public bool isMouse;
        public int clickCount;
    }

    public static class Resources
    {
        // Packaged resources are PNG files under <dataPath>/assets/Resources; null where there is none.
        public static Object Load(string path) => Load(path, typeof(Texture2D));

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(Application.dataPath, "assets", "Resources", path + ".png");
            // Only PNG textures are found, and any other type gives null. Unity loads any asset
            // type.
            if (systemTypeInstance != typeof(Texture2D) || !File.Exists(file)) return null;
            Texture2D t = new Texture2D(2, 2) { name = path };
            t.LoadImage(File.ReadAllBytes(file));
            return t;
        }
    }

    public class WWW
    {
        public readonly byte[] bytes;
        public bool isDone => true;

        // A jar: URL names a file inside the packaged game, which lies at <dataPath>/assets here.
        public WWW(string url)
        {
            string path = url.StartsWith("jar:file://") ? url.Substring("jar:file://".Length).Replace("!/", "/") : url;
            // The file is read at once in the constructor, and a missing file throws. Unity loads
            // in the background and reports failure through error.
            bytes = File.ReadAllBytes(path);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop. In Unity it turns false when the clip ends.
            isPlaying = true;
            PlayerReport.Add("play " + name);
        }

        public void Stop()
        {
            if (isPlaying) PlayerReport.Add("stop " + name);
            isPlaying = false;
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        // Reads a PNG; rows are kept with y running upward, as Unity does.
        public bool LoadImage(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            using (var bitmap = new System.Drawing.Bitmap(stream))
            {
                width = bitmap.Width;
                height = bitmap.Height;
                var rect = new System.Drawing.Rectangle(0, 0, width, height);
                var locked = bitmap.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                int[] argb = new int[width * height];
                for (int row = 0; row < height; row++)
                    System.Runtime.InteropServices.Marshal.Copy(locked.Scan0 + row * locked.Stride, argb, row * width, width);
                bitmap.UnlockBits(locked);
                pixels = new Color32[width * height];
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        int p = argb[(height - 1 - y) * width + x];
                        pixels[y * width + x] = new Color32((byte)(p >> 16), (byte)(p >> 8), (byte)p, (byte)(p >> 24));
                    }
            }
            return true;
        }

        public Color GetPixel(int x, int y)
        {
            // Coordinates are always clamped. Unity clamps or repeats them according to the
            // texture's wrap mode.
            x = x < 0 ? 0 : x >= width ? width - 1 : x;
            y = y < 0 ? 0 : y >= height ? height - 1 : y;
            return pixels[y * width + x];
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class PolygonCollider2D : Behaviour
    {
        public Vector2[] points = new Vector2[0];

        // Even-odd rule over the polygon's points.
        public bool OverlapPoint(Vector2 point)
        {
            // The points are tested in world space as they stand. Unity first applies the
            // collider's transform and offset.
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
                if ((points[i].y > point.y) != (points[j].y > point.y) &&
                    point.x < (points[j].x - points[i].x) * (point.y - points[i].y) / (points[j].y - points[i].y) + points[i].x)
                    inside = !inside;
            return inside;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene the host loads once the current call returns.
        public static string pendingScene;
        public static void LoadScene(string sceneName) { pendingScene = sceneName; }
    }
}

namespace UnityEngine.Networking
{
    // Two scripts import this namespace and use nothing from it.
    public class UnityWebRequest { }
}
