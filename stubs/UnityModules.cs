// Stand-in for Unity's engine modules (UnityEngine): input, camera and ray casts, animation, audio
// and WWW, Resources, Application, Time, Debug, Screen, GL and GUILayout, particles, text meshes.
// Plain replacements doing the simple work src/ needs; the settable members marked "host" are the
// host's part, for the example and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position, deltaPosition;
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Settable by the host.</summary>
        public static Vector3 mousePosition { get; set; }
        /// <summary>There is no touch screen here.</summary>
        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException(nameof(index)); }
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }

        /// <summary>"Mouse X", "Mouse Y" and "Mouse ScrollWheel"; any other name is not set up.</summary>
        public static float GetAxis(string axisName)
        {
            if (axisName != "Mouse X" && axisName != "Mouse Y" && axisName != "Mouse ScrollWheel")
                throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            return axes.TryGetValue(axisName, out float v) ? v : 0;
        }

        /// <summary>Host: the button is held (or released) from the next frame on.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed != held[button]) (pressed ? down : up)[button] = true;
            held[button] = pressed;
        }

        /// <summary>Host: the axis value for the next frame.</summary>
        public static void SetAxis(string axisName, float value)
        {
            GetAxis(axisName);
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            Array.Clear(down);
            Array.Clear(up);
            axes.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            Array.Clear(held);
            mousePosition = Vector3.zero;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>A perspective ray from the camera through the screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            var local = new Vector3((2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height, (2 * position.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider met: a box on its object's position, sized by its scale.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (var go in GameObject.scene.Where(g => g.activeInHierarchy))
            {
                Collider c = go.GetComponent<Collider>();
                if (c == null || !c.enabled) continue;
                Vector3 centre = go.transform.position, half = go.transform.lossyScale / 2;
                float near = float.MinValue, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(centre, i) - Math.Abs(Axis(half, i)), hi = Axis(centre, i) + Math.Abs(Axis(half, i));
                    if (d == 0) { if (o < lo || o > hi) far = -1; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (far >= Math.Max(near, 0) && near < nearest) { nearest = near; hitInfo.collider = c; }
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public enum WrapMode { Default = 0, Loop = 2 }

    public class AnimationClip : Object
    {
        /// <summary>Seconds; settable by the host that makes the clip.</summary>
        public float length { get; set; }
    }

    public class AnimationState
    {
        public float speed = 1;
        public WrapMode wrapMode;
        internal AnimationClip clip;
        internal bool playing;
        internal double start;

        internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
    }

    public class Animation : Behaviour, IEnumerable
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;

        public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }

        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip }; }
        public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
        public void CrossFade(string animation) { Play(animation); }
        public void Stop() { foreach (var s in states.Values) s.playing = false; }
        public void Stop(string name) { if (this[name] != null) this[name].playing = false; }

        public void Play(string animation)
        {
            AnimationState s = this[animation];
            s.playing = true;
            s.start = Time.now;
        }

        /// <summary>Until stopped, or until its length over |speed| has passed unless it loops.</summary>
        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            if (s == null || !s.playing) return false;
            return (s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode) == WrapMode.Loop || Time.now < s.start + s.clip.length / Math.Abs(s.speed);
        }

        internal override void Copied() { states = states.ToDictionary(p => p.Key, p => p.Value.Copy()); }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
        public bool isReadyToPlay { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing;
        double start;

        /// <summary>False again once the clip's length has passed.</summary>
        public bool isPlaying { get { return playing && clip != null && Time.now < start + clip.length; } }

        public void Play() { playing = true; start = Time.now; }
        public void Stop() { playing = false; }
    }

    /// <summary>Reads a local file (a path or file://) at once: the read has ended when it is made.</summary>
    public class WWW
    {
        readonly AudioClip clip;

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            clip = File.Exists(path) ? Wav(File.ReadAllBytes(path)) : null;
            audioClip = new AudioClip { isReadyToPlay = true };
        }

        public AudioClip audioClip { get; }

        /// <summary>Null when the file is missing or not a WAV.</summary>
        public AudioClip GetAudioClip(bool threeD) { return clip; }

        static AudioClip Wav(byte[] b)
        {
            if (b.Length < 44 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF" || Encoding.ASCII.GetString(b, 8, 4) != "WAVE") return null;
            int bytesPerSecond = BitConverter.ToInt32(b, 28);
            for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
                if (Encoding.ASCII.GetString(b, i, 4) == "data")
                    return new AudioClip { length = BitConverter.ToInt32(b, i + 4) / (float)bytesPerSecond, isReadyToPlay = true };
            return null;
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>An asset the host added, else a file Resources/path.* under dataPath as text, else null.</summary>
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { bytes = File.ReadAllBytes(file) };
        }

        public static void UnloadUnusedAssets() { }

        /// <summary>Host: an asset under the path; a GameObject added here leaves the scene, as a prefab.</summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go) go.asset = true;
            assets[path] = asset;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

    public static class Application
    {
        static string data;

        /// <summary>Settable by the host; by default Assets beside the running program.</summary>
        public static string dataPath
        {
            get { return data ?? Path.Combine(AppContext.BaseDirectory, "Assets"); }
            set { data = value; }
        }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static string persistentDataPath { get { return dataPath; } }
        /// <summary>Settable by the host.</summary>
        public static RuntimePlatform platform { get; set; }
    }

    public static class Time
    {
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        internal static double now;
        internal static int frameCount;

        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)now; } }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine(message); }
    }

    public static class Screen
    {
        /// <summary>Settable by the host.</summary>
        public static int width { get; set; } = 1136;
        public static int height { get; set; } = 640;
    }

    public class Material : Object
    {
        public bool SetPass(int pass) { return true; }
    }

    public static class GL
    {
        public const int LINES = 1;
        internal static readonly List<Vector3> vertices = new List<Vector3>();

        /// <summary>Host: the vertices drawn in the last frame.</summary>
        public static IReadOnlyList<Vector3> Vertices { get { return vertices; } }

        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void Vertex(Vector3 v) { vertices.Add(v); }
        public static void End() { }
    }

    public class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        internal static readonly List<string> labels = new List<string>();
        internal static readonly HashSet<string> pressed = new HashSet<string>();

        /// <summary>Host: the labels shown in the last frame.</summary>
        public static IReadOnlyList<string> Labels { get { return labels; } }

        /// <summary>Host: the button with this text is pressed in the next frame.</summary>
        public static void Press(string text) { pressed.Add(text); }

        public static void Label(string text) { labels.Add(text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return pressed.Contains(text); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class TextMesh : Component
    {
        public string text;
    }
}
