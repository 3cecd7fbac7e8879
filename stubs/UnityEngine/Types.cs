// Stand-in for the Unity engine (values, assets, input, audio, animation, 2D physics): plain, with only what the game's scripts use.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => "(" + x + ", " + y + ")";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y) : this(x, y, 0) { }

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Rect
    {
        public float width, height;

        public Rect(float width, float height) { this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color red => new Color(1, 0, 0);
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public enum KeyCode { A, Escape }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object { }

    public class TextAsset : Object { }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
    }

    public static class Resources
    {
        /// <summary>Assets are blank placeholders named after the path's last part, or what the host registered.</summary>
        public static T Load<T>(string path) where T : Object => (T)Engine.Load(path, typeof(T));

        public static Object Load(string path) => Engine.Load(path, typeof(GameObject));

        /// <summary>Numbered sprites: folder_0, folder_1 …</summary>
        public static T[] LoadAll<T>(string path) where T : Object => Engine.LoadAll<T>(path);

        /// <summary>
        /// The type argument is ignored and sprites are always loaded. Unity returns only assets of
        /// the given type.
        /// </summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance) => Engine.LoadAll<Sprite>(path);
    }

    public static class Application
    {
        /// <summary>Set by the host: the save folder.</summary>
        public static string persistentDataPath { get; set; } = ".";

        /// <summary>Set by the host: the game's data files.</summary>
        public static string streamingAssetsPath { get; set; } = "StreamingAssets";

        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        /// <summary>Set by the host (and moved by Engine.Drag).</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key);

        /// <summary>The host presses a key: it is down for the next frame.</summary>
        public static void Press(KeyCode key) => held.Add(key);

        internal static void EndFrame() => held.Clear();
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>Reads a local file (with or without file://) at once.</summary>
    public class WWW
    {
        public WWW(string url)
        {
            text = File.ReadAllText(url.StartsWith("file://") ? url.Substring("file://".Length) : url);
        }

        public string text { get; }

        public bool isDone => true;
    }

    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();

        /// <summary>Screen and world are the same plane here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    /// <summary>Remembers the state played and the bools set; there are no clips, so no events of its own.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>The last state played (for the host).</summary>
        public string CurrentState { get; private set; }

        public void Play(string stateName) => CurrentState = stateName;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        /// <summary>
        /// This plays nothing. Unity plays the clip once.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases() { }
    }

    /// <summary>A box of size around the object's position.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class BoxCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>Hits a box on one of the mask's layers that holds the ray's origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            new RaycastHit2D { collider = Engine.ColliderAt(origin, layerMask) };
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string>();

        /// <summary>User layers are numbered from 8.</summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.Contains(layerName))
                layers.Add(layerName);
            // An unknown name gets a new layer here. Unity returns -1 for it.
            return 8 + layers.IndexOf(layerName);
        }
    }
}
