// A plain stand-in for the Unity engine, which can't be had here: only the members that src/ calls.
// There is no renderer, physics engine, audio or device behind it: what they would show or play is
// kept as plain values or printed. PlayerLoop.cs runs the scripts.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name;

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object obj) => PlayerLoop.destroyed.Add((GameObject)obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            // As under the engine, hiding an object stops the coroutines of its scripts.
            if (!value)
                foreach (var script in components.OfType<MonoBehaviour>()) script.routines.Clear();
            activeSelf = value;
        }

        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Routine { public IEnumerator body; public float at; }
        internal readonly List<Routine> routines = new List<Routine>();
        internal bool started;

        // Runs the coroutine to its first yield at once; PlayerLoop resumes it after Update.
        public void StartCoroutine(IEnumerator body)
        {
            var routine = new Routine { body = body };
            routines.Add(routine);
            Resume(routine);
        }

        internal void Resume(Routine routine)
        {
            if (routine.body.MoveNext())
                routine.at = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0f);
            else
                routines.Remove(routine);
        }

        // Calls a message such as Update or OnTriggerEnter, where the script has it. A script that
        // throws is reported and the loop goes on, as under the engine.
        internal void Send(string message, params object[] args)
        {
            try { GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        // No parents here, so local and world values are the same.
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localPosition { get => position; set => position = value; }
        public Quaternion localRotation { get => rotation; set => rotation = value; }

        // Degrees about the object's own axes, z first, then x, then y.
        public void Rotate(float x, float y, float z) =>
            rotation = rotation * Quaternion.Axis(y, 0, 1, 0) * Quaternion.Axis(x, 1, 0, 0) * Quaternion.Axis(z, 0, 0, 1);

        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) =>
            MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        internal static Quaternion Axis(float degrees, float x, float y, float z)
        {
            float half = degrees * MathF.PI / 360f, sin = MathF.Sin(half);
            return new Quaternion(x * sin, y * sin, z * sin, MathF.Cos(half));
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(from.r * (1f - t) + to.r * t, from.g * (1f - t) + to.g * t,
                from.b * (1f - t) + to.b * t, from.a * (1f - t) + to.a * t);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(Next(), Next(), Next()); while (v.x * v.x + v.y * v.y + v.z * v.z > 1f);
                return v;
            }
        }

        static float Next() => (float)random.NextDouble() * 2f - 1f;
    }

    public static class Time
    {
        // time and deltaTime are game time: the player's clock times timeScale.
        public static float time, deltaTime, fixedDeltaTime = 0.02f, timeScale = 1f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public class Camera : Behaviour
    {
        public Color backgroundColor;

        public static Camera main => PlayerLoop.objects.Where(o => o.activeSelf && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        // No speakers here: the clip's name is printed, and nothing plays while the object is hidden.
        public void Play()
        {
            if (gameObject.activeSelf) Console.WriteLine("sound " + clip.name);
        }
    }

    public enum KeyCode { A, F, S, Z }

    public enum TouchPhase { Ended }

    public struct Touch
    {
        public TouchPhase phase;
    }

    // Keys and touches last one frame; PlayerLoop.Press and PlayerLoop.Touch feed them.
    public static class Input
    {
        internal static KeyCode? key;
        internal static bool touched;

        public static bool GetKeyDown(KeyCode code) => key == code;
        public static bool GetKeyDown(string name) => key?.ToString().ToLowerInvariant() == name;
        public static int touchCount => touched ? 1 : 0;
        public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Ended };
    }

    // Kept in a file, so that stored values last from one run to the next; path can be set.
    public static class PlayerPrefs
    {
        static string file = "playerprefs.txt";
        static Dictionary<string, int> values;

        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            if (Values.TryGetValue(key, out int stored) && stored == value) return;
            Values[key] = value;
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        // The one scene is built by the code handed to SceneManager.
        public static int loadedLevel => 0;
        public static void LoadLevel(int index) => PlayerLoop.load = true;
        public static void OpenURL(string url) => Console.WriteLine("open " + url + " (no browser here)");
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("vibrate (no device here)");
    }

    public static class Screen
    {
        public static int width = 360, height = 640;
    }

    public static class ScreenCapture
    {
        // No renderer here: the picture is a blank PNG of the screen's size times superSize.
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int width = Screen.width * superSize, height = Screen.height * superSize;
            var pixels = new MemoryStream();
            using (var zlib = new ZLibStream(pixels, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++) zlib.Write(row);
            }
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 2;
            using var file = File.Create(filename);
            file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(file, "IHDR", header);
            Chunk(file, "IDAT", pixels.ToArray());
            Chunk(file, "IEND", new byte[0]);
        }

        static void Chunk(Stream file, string type, byte[] data)
        {
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            var number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            file.Write(number);
            file.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1));
            }
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            file.Write(number);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    // The one scene, built by code that the start hands in where the engine would read a scene file.
    public static class SceneManager
    {
        public static Action build;

        // Every object goes and the scene is built anew; static fields keep their values.
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (var o in PlayerLoop.objects.ToList()) o.SetActive(false);
            PlayerLoop.objects.Clear();
            build();
        }
    }
}
