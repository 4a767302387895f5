// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement), not Unity itself: only
// the members that src/ calls, run by Host (Host.cs). It renders nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Un objeto destruido se compara con null, como en Unity
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a && !b || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destruction waits for a Host.Frame whose clock has reached the delay. A destroyed
        /// component stays in its object's list, where Unity removes it.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Host.destroys.Add((obj, Host.clock + t));
        /// <summary>
        /// Accepts only a GameObject and throws on a component, whereas Unity accepts a component
        /// and keeps its object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!value && was) Host.Disable(this);
            else if (value) Host.Enable(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Host.Enable(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        internal void SendMessage(string method, params object[] args) => components.ToList().ForEach(c => Host.Send(c, method, args));
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, on, started;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, Host.clock + time, methodName));

        public void StartCoroutine(string methodName) =>
            Host.Step(new Host.Routine { owner = this, it = (IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null) });
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Transform parent
        {
            get => _parent;
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }
    }

    public class RectTransform
    {
        public Vector2 sizeDelta;
    }

    public class Camera : MonoBehaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Returns the first camera on any active object, whereas Unity looks for the camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    // El dispositivo de audio: guarda el estado y no suena
    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, isPlaying;
        public void Play() => isPlaying = true;
        public void PlayDelayed(float delay) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class Animator : MonoBehaviour
    {
        public readonly List<string> triggers = new List<string>();
        /// <summary>
        /// Only records the trigger name. No state change or animation event follows, as one would
        /// in Unity.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    // Se reproduce al activarse su objeto y llama a cada evento por nombre en su tiempo
    public class Animation : MonoBehaviour
    {
        public AnimationClip clip;
        AnimationEvent[] _events;
        float _t;
        int _next;

        void OnEnable()
        {
            _events = clip.events.OrderBy(e => e.time).ToArray();
            _t = 0;
            _next = 0;
        }

        void Update()
        {
            _t += Time.deltaTime;
            while (_next < _events.Length && _events[_next].time <= _t)
                gameObject.SendMessage(_events[_next++].functionName);
        }
    }

    public class ParticleSystem : MonoBehaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class Texture2D : Object
    {
        public readonly int width, height;
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        // El renderer no dibuja nada: la pantalla se lee como pixeles en blanco
        public void ReadPixels(Rect source, int destX, int destY) => Array.Fill(pixels, (byte)255);
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, png);
            return png.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        /// <summary>
        /// Drops the pivot, which Unity keeps on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public enum TextureFormat { RGB24 }
    public enum KeyCode { Escape }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Ignores the type, so AddComponent here adds no required component, unlike Unity.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class HideInInspector : Attribute { }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// These are fields the host sets, whereas Unity's are read-only.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static float Min(float a, float b) => Math.Min(a, b);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// Never returns 1, which Unity's value can.
        /// </summary>
        public static float value => (float)random.NextDouble();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    // La parte del sistema operativo
    public static class Application
    {
        internal static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ARWhackAMole");

        /// <summary>
        /// Unity has no setter for this property; the getter here also creates the folder.
        /// </summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(path); return path; }
            set { path = value; }
        }

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Host.quit = true;
        }
    }

    // Guardadas en un archivo, como en el teléfono
    public static class PlayerPrefs
    {
        internal static string folder;
        static Dictionary<string, string> _prefs;

        static string FilePath => Path.Combine(folder, "PlayerPrefs.json");

        // Lado del host: las preferencias guardadas, para mostrarlas; se leen de nuevo si cambia la carpeta
        public static Dictionary<string, string> All
        {
            get
            {
                if (Application.path != folder)
                {
                    folder = Application.path;
                    _prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                }
                return _prefs;
            }
        }

        public static bool HasKey(string key) => All.ContainsKey(key);
        public static string GetString(string key) => All.TryGetValue(key, out var v) ? v : string.Empty;
        public static int GetInt(string key) => int.TryParse(GetString(key), out var v) ? v : 0;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        /// <summary>
        /// Writes the file on every set, whereas Unity writes on Save or quit. Every value is
        /// stored as a string, so GetInt also reads a number saved with SetString.
        /// </summary>
        public static void SetString(string key, string value)
        {
            All[key] = value;
            Directory.CreateDirectory(folder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(All));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene loads at the end of the running or next Host.Frame, after its updates, invokes
        /// and coroutines; Unity loads it in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
    }
}
