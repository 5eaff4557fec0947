// Stand-in for the Unity engine (UnityEngine): values, time, screen, application, saved
// preferences, log, and the asset and device components that the game's scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 to = target - current;
            float distance = to.magnitude;
            return distance <= maxDistanceDelta || distance == 0f ? target : current + to * (maxDistanceDelta / distance);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        // The rotation that turns forward (z) to the direction, keeping up (y) upward.
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.magnitude == 0f) return identity;
            Vector3 f = forward * (1f / forward.magnitude);
            Vector3 r = Vector3.Cross(Vector3.up, f);
            if (r.magnitude < 1e-6f) r = new Vector3(1, 0, 0);
            r = r * (1f / r.magnitude);
            Vector3 u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z;
            if (trace > 0f)
            {
                float s = (float)Math.Sqrt(trace + 1f) * 2f;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
                return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
                return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float t = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
            return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, 0.25f * t, (r.y - u.x) / t);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2f;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }
    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        static ScreenOrientation current = ScreenOrientation.LandscapeLeft;
        /// <summary>
        /// Screen size is fixed at 1280 by 800 whatever the orientation. Unity reports the device's
        /// real size and swaps the two on a turn.
        /// </summary>
        public static int width => 1280;
        public static int height => 800;
        public static int sleepTimeout;
        // A turn of the screen is sent to every active behaviour, as the UI's layout change.
        public static ScreenOrientation orientation
        {
            get => current;
            set { if (value == current) return; current = value; Engine.send_to_all("OnRectTransformDimensionsChange"); }
        }
    }

    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

    public static class Application
    {
        // The stand-in plays the Android player that the game is built for.
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int loadedLevel => Engine.active_scene;
        public static void LoadLevel(int index) => Engine.LoadScene(index);
        /// <summary>
        /// The address is only printed here, while Unity opens it in the device's browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
        public static void Quit()
        {
            Engine.send_to_all("OnApplicationQuit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
    }

    // Saved preferences, kept in a plain text file in the working folder: key, type, value a line.
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> saved()
        {
            if (values != null) return values;
            values = new Dictionary<string, object>();
            if (File.Exists(path))
                foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                    values[f[0]] = f[1] == "int" ? int.Parse(f[2]) : f[1] == "float" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
            return values;
        }
        static T get<T>(string key, T defaultValue) => saved().TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public static bool HasKey(string key) => saved().ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => get(key, defaultValue);
        public static void SetInt(string key, int value) => saved()[key] = value;
        public static void SetFloat(string key, float value) => saved()[key] = value;
        public static void SetString(string key, string value) => saved()[key] = value;
        public static void DeleteAll() => values = new Dictionary<string, object>();
        /// <summary>
        /// Only Save writes the file, and Quit does not call it, so values set since the last Save
        /// are lost. Unity also writes preferences when the application quits.
        /// </summary>
        public static void Save() => File.WriteAllLines(path, saved().Select(p => p.Key + "\t" +
            (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
    }

    public class Sprite : Object { }
    public class Material : Object { }
    public class GUISkin : Object { }
    public class AudioClip : Object { }

    public class MeshRenderer : Component { public Material material; }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    // The device's speaker: prints what it plays.
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // PlayOneShot here overwrites volume with the scale. Unity leaves the source's volume
            // as it is and plays the clip at volume times the scale.
            volume = volumeScale;
            Console.WriteLine("audio: " + (clip != null ? clip.name : "none") + " at volume " + volumeScale.ToString(CultureInfo.InvariantCulture));
        }
    }
}
