// Stand-in for the Unity engine's animation, audio, sprites, particles, camera, gizmos, stored
// preferences, logging and application calls. Nothing is drawn or heard: what would be is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>The current state's name: there is no controller, so only Engine.SetState sets it.</summary>
        public string state = "";

        public void SetTrigger(string name) => Console.WriteLine($"anim {gameObject.name}: {name}");
        public void ResetTrigger(string name) => Console.WriteLine($"anim {gameObject.name}: reset {name}");
        /// <summary>
        /// The layer is ignored, unlike Unity, which answers per layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => name == state;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Stays true until Stop, since no clip length is kept; in Unity it turns false when the
        /// clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            Stop();
            isPlaying = true;
            Console.WriteLine($"sound {gameObject.name}: {clip?.name}");
        }

        public void PlayDelayed(float delay)
        {
            Stop();
            isPlaying = true;
            Engine.After(this, delay, () => Console.WriteLine($"sound {gameObject.name}: {clip?.name}"));
        }

        public void Stop()
        {
            isPlaying = false;
            Engine.timers.RemoveAll(t => t.owner == this);
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
        Color startColor;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }
            public Color startColor { get => system.startColor; set => system.startColor = value; }
        }
    }

    public class ParticleSystemRenderer : Component
    {
        public int sortingOrder;
    }

    /// <summary>An orthographic camera; its size is half the view's height in world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Returns any Camera found, unlike Unity, which looks for an enabled one tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();
        public int pixelHeight => Screen.height;
        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            transform.position.x + (p.x / Screen.width * 2 - 1) * HalfWidth,
            transform.position.y + (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            ((p.x - transform.position.x) / HalfWidth + 1) / 2 * Screen.width,
            ((p.y - transform.position.y) / orthographicSize + 1) / 2 * Screen.height, p.z);
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius) => Console.WriteLine($"gizmo sphere {center} radius {radius}");
        public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"gizmo line {from} to {to}");
        public static void DrawWireCube(Vector3 center, Vector3 size) => Console.WriteLine($"gizmo box {center} size {size}");
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        /// <summary>For the start program: keeps the values in the given file (null: in memory only).</summary>
        public static void KeepIn(string path)
        {
            file = path;
            values.Clear();
            if (path != null && File.Exists(path))
                foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split('=')))
                    values[pair[0]] = int.Parse(pair[1]);
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Writes the file at every call, unlike Unity, which saves on quit or on
            // PlayerPrefs.Save.
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine($"log {message}");
        public static void LogError(object message) => Console.WriteLine($"error {message}");
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine($"open {url}");

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }
}
