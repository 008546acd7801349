// Plain stand-in of the Unity engine (not Unity): vectors, Color, Rect, Mathf, Random, Screen,
// Application, PlayerPrefs (a plain text file) and Resources (files in a Resources folder beside the binaries).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 up { get { return new Vector2(0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

        // Unsigned angle in degrees.
        public static float Angle(Vector2 from, Vector2 to)
        {
            float d = from.magnitude * to.magnitude;
            if (d < 1e-15f) return 0;
            float c = Math.Clamp((from.x * to.x + from.y * to.y) / d, -1f, 1f);
            return (float)(Math.Acos(c) * 180.0 / Math.PI);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        /// <summary>
        /// Exact comparison of the floats, unlike Unity, where == on vectors is true for
        /// approximately equal ones.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override bool Equals(object o) { return o is Vector2 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
        public override string ToString() { return "(" + x.ToString("F1", CultureInfo.InvariantCulture) + ", " + y.ToString("F1", CultureInfo.InvariantCulture) + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        /// <summary>
        /// Exact here too, unlike Unity's approximate vector equality.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
        public override string ToString() { return "(" + x.ToString("F1", CultureInfo.InvariantCulture) + ", " + y.ToString("F1", CultureInfo.InvariantCulture) + ", " + z.ToString("F1", CultureInfo.InvariantCulture) + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
    }

    public static class Random
    {
        // A fixed seed, so that a run of the same input can be repeated.
        internal static System.Random rng = new System.Random(1);

        // int: max exclusive.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        // float: both ends inclusive.
        public static float Range(float min, float max) { return min + (max - min) * (rng.Next(0, (1 << 24) + 1) / (float)(1 << 24)); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, settable values, unlike Unity, where width and height report the size of the
        /// current window or screen.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Application
    {
        /// <summary>
        /// Always 1.0 here, unlike Unity, which returns the version set in the player settings.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static int targetFrameRate = -1;
        /// <summary>
        /// Only sets a flag for the host to read, unlike Unity, which ends the application (and
        /// ignores the call in the editor).
        /// </summary>
        public static void Quit() { Host.QuitRequested = true; }
    }

    // Kept in a plain text file (one "type<TAB>key<TAB>value" line per key), written at the end of each
    // frame in which something changed.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data = new Dictionary<string, object>();
        static string file = "PlayerPrefs.prefs";
        static bool loaded, changed;

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key) is int v ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key) is float v ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Get(key) is string v ? v : defaultValue; }

        static void Set(string key, object value)
        {
            if (!loaded) Load(file);
            data[key] = value;
            changed = true;
        }

        static object Get(string key)
        {
            if (!loaded) Load(file);
            return data.TryGetValue(key, out object v) ? v : null;
        }

        internal static void Load(string path)
        {
            file = path;
            data.Clear();
            loaded = true;
            changed = false;
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), v = Unescape(p[2]);
                if (p[0] == "i") data[key] = int.Parse(v, CultureInfo.InvariantCulture);
                else if (p[0] == "f") data[key] = float.Parse(v, CultureInfo.InvariantCulture);
                else data[key] = v;
            }
        }

        internal static void SaveIfChanged()
        {
            if (!changed) return;
            changed = false;
            var sb = new StringBuilder();
            foreach (var kv in data)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            Directory.CreateDirectory(dir);
            File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }

    // Loads from the folder Resources beside the binaries; the path names a file without its extension.
    public static class Resources
    {
        static readonly string[] TextExt = { ".txt", ".json", ".csv", ".xml", ".bytes", ".html", ".htm", ".yaml", ".fnt" };
        static readonly string[] ImageExt = { ".png", ".jpg", ".jpeg", ".bmp", ".tga", ".gif", ".psd" };

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object
        {
            string dir = FindDir(Path.GetDirectoryName(path));
            if (dir == null) return null;
            string name = Path.GetFileName(path);
            foreach (var f in Files(dir))
                if (string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                {
                    var o = LoadFile(f, typeof(T)) as T;
                    if (o != null) return o;
                }
            return null;
        }

        // A folder's matching files in ordinal order of file name.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            string dir = FindDir(path);
            if (dir != null)
            {
                foreach (var f in Files(dir))
                    if (LoadFile(f, typeof(T)) is T o) list.Add(o);
            }
            else
            {
                T one = Load<T>(path);
                if (one != null) list.Add(one);
            }
            return list.ToArray();
        }

        static string[] Files(string dir)
        {
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, (a, b) => string.CompareOrdinal(Path.GetFileName(a), Path.GetFileName(b)));
            return files;
        }

        // Exact names first; Unity's resource paths are not case-sensitive.
        static string FindDir(string relative)
        {
            string dir = Root;
            if (!Directory.Exists(dir)) return null;
            foreach (var part in (relative ?? "").Split('/', '\\'))
            {
                if (part.Length == 0) continue;
                string next = Path.Combine(dir, part);
                if (!Directory.Exists(next))
                {
                    next = null;
                    foreach (var d in Directory.GetDirectories(dir))
                        if (string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase)) { next = d; break; }
                    if (next == null) return null;
                }
                dir = next;
            }
            return dir;
        }

        static Object LoadFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            if (ext == ".meta") return null;
            if (type.IsAssignableFrom(typeof(TextAsset)) && Array.IndexOf(TextExt, ext) >= 0)
                return new TextAsset { name = name, text = File.ReadAllText(file) };
            if (type.IsAssignableFrom(typeof(Sprite)) && Array.IndexOf(ImageExt, ext) >= 0)
                return new Sprite { name = name };
            // Only .wav files give an audio clip here, unlike Unity, which also imports formats
            // such as Ogg Vorbis, MP3 and AIFF.
            if (type.IsAssignableFrom(typeof(AudioClip)) && ext == ".wav")
                return new AudioClip { name = name, length = WavLength(file) };
            if (type == typeof(PhysicsMaterial2D))
                return new PhysicsMaterial2D { name = name };
            return null;
        }

        // Seconds of sound: the data chunk's size over the fmt chunk's byte rate.
        static float WavLength(string file)
        {
            try
            {
                using (var r = new BinaryReader(File.OpenRead(file)))
                {
                    if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "RIFF") return 0;
                    r.ReadInt32();
                    if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "WAVE") return 0;
                    int byteRate = 0;
                    while (r.BaseStream.Position + 8 <= r.BaseStream.Length)
                    {
                        string id = Encoding.ASCII.GetString(r.ReadBytes(4));
                        uint size = r.ReadUInt32();
                        long next = r.BaseStream.Position + size + (size & 1);
                        if (id == "fmt ")
                        {
                            r.ReadInt16(); r.ReadInt16(); r.ReadInt32();
                            byteRate = r.ReadInt32();
                        }
                        else if (id == "data")
                            return byteRate > 0 ? size / (float)byteRate : 0;
                        r.BaseStream.Position = next;
                    }
                }
            }
            catch (Exception) { }
            return 0;
        }
    }
}
