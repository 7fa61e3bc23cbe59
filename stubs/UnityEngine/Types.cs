// Stand-in for the small Unity engine types that the game's scripts call: math, randomness,
// logging, preferences kept in memory, resources, sound, particles, screen and application calls.
// Unity is not rebuilt; sound and particles are printed, not played.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>A whole number from min up to, not including, max.</summary>
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        // The preferences live in memory here, so there is no disk to write them to.
        public static void Save() { }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        /// <summary>The sprite of src/Resources/name.png as shipped beside the program, else null.</summary>
        public static T Load<T>(string path) where T : Sprite
        {
            if (!sprites.ContainsKey(path) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
            {
                sprites[path] = new Sprite { name = path };
            }
            return sprites.TryGetValue(path, out Sprite sprite) ? (T)sprite : null;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"sound: {clip.name} (volume {volume})");
        public void Stop()
        {
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine($"particles: {name}");
        }

        public void Stop() => isPlaying = false;
    }

    public class Canvas : Behaviour
    {
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine($"open URL: {url}");
    }

    public class HideInInspector : Attribute
    {
    }
}
