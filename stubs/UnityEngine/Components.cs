// A stand-in for the Unity engine (not Unity itself): the camera, renderers, colliders, audio,
// particles, screen, input, time, application and player prefs that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Orthographic, at the origin; orthographicSize is half the screen's height in world units.
    /// </summary>
    public class Camera : Behaviour
    {
        static Camera mainCamera;

        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return mainCamera ?? (mainCamera = new Camera()); }
            internal set { mainCamera = value; }
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = orthographicSize * 2f / pixelHeight;
            return new Vector3((position.x - pixelWidth * 0.5f) * unit, (position.y - pixelHeight * 0.5f) * unit, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = orthographicSize * 2f / pixelHeight;
            return new Vector3(position.x / unit + pixelWidth * 0.5f, position.y / unit + pixelHeight * 0.5f, position.z);
        }
    }

    public class Material : Object
    {
    }

    public class Font : Object
    {
    }

    /// <summary>
    /// Draws a mesh of meshSize (a unit one unless a text sets it) scaled by the world scale;
    /// text is what it shows, if anything.
    /// </summary>
    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
        public Vector3 meshSize = Vector3.one;
        public string text;

        public Bounds bounds
        {
            get
            {
                Vector3 size = Vector3.Scale(transform.lossyScale, meshSize);
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        public void Play()
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound: {0} (volume {1:0.###})", name, volume));
        }

        public void PlayDelayed(float delay)
        {
            Play();
        }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        public float time;

        public void Simulate(float t)
        {
            time += t;
        }
    }

    public class ParticleEmitter : Behaviour
    {
        public bool emit = true;
        public float minSize;
        public float maxSize;
        public float minEnergy;
        public float maxEnergy;
        public Vector3 localVelocity;
        public Vector3 rndVelocity;
    }

    public static class Screen
    {
        public static int width { get { return 480; } }
        public static int height { get { return 800; } }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static bool buttonDown;

        /// <summary>
        /// True while a press is handed to the scripts.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && buttonDown;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Loads at the frame's end, through the host's builder for that name.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.levelToLoad = name;
        }

        public static void CaptureScreenshot(string filename)
        {
            Console.WriteLine("screenshot: " + filename);
        }
    }

    /// <summary>
    /// Keeps its values in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static bool HasKey(string key) { return strings.ContainsKey(key); }
        public static string GetString(string key) { string value; return strings.TryGetValue(key, out value) ? value : string.Empty; }
        public static void SetString(string key, string value) { strings[key] = value; }
        public static void DeleteAll() { strings.Clear(); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
