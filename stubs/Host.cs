// Stand-in for the Unity player's loop around the scripts, not part of Unity's API: scene loads,
// messages by name, frames, Invoke, coroutines and input, with the host-side calls that the
// example and the tests use to play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static readonly List<(MonoBehaviour owner, double due, string method)> invokes = new List<(MonoBehaviour, double, string)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysPressed = new HashSet<KeyCode>();
        internal static string pendingScene;
        internal static double clock;
        static int frame;
        static bool loading;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator it;
            public double until;
            public int frame;
            public bool endOfFrame;
        }

        // Destruye lo que no se conserva, arma la escena y llama Awake y OnEnable, luego Start
        public static void LoadScene(string name)
        {
            pendingScene = null;
            objects.Where(o => !Root(o).kept).ToList().ForEach(Destroy);
            loading = true;
            scenes[name]();
            loading = false;
            objects.ToList().ForEach(Enable);
            StartAll();
        }

        public static void Frame(float step = 1f / 64)
        {
            frame++;
            // Unity's deltaTime is the measured frame time, but here each frame lasts exactly step
            // times timeScale, so waits give the same results on every run.
            Time.deltaTime = step * Time.timeScale;
            clock += Time.deltaTime;
            (keysDown, keysPressed) = (keysPressed, keysDown);
            StartAll();
            foreach (var c in Live())
                if (c.started && c.on && c.gameObject.activeInHierarchy) Send(c, "Update");
            foreach (var i in invokes.Where(i => i.due <= clock).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                if (i.owner) Send(i.owner, i.method);
            }
            Resume(r => !r.endOfFrame && r.frame <= frame && r.until <= clock);
            Resume(r => r.endOfFrame);
            keysDown.Clear();
            if (pendingScene != null) LoadScene(pendingScene);
            foreach (var d in destroys.Where(d => d.due <= clock).ToList())
            {
                destroys.Remove(d);
                if (d.obj is GameObject go && go) Destroy(go);
                else d.obj.destroyed = true;
            }
        }

        public static void Run(float seconds, float step = 1f / 64)
        {
            for (int i = 0; i < Math.Ceiling(seconds / step); i++) Frame(step);
        }

        public static void PressKey(KeyCode key) => keysPressed.Add(key);

        public static void Pause(bool paused) => Live().ForEach(c => Send(c, "OnApplicationPause", paused));

        public static string PathOf(GameObject o) => o.transform.parent == null ? o.name : PathOf(o.transform.parent.gameObject) + "/" + o.name;

        // Por nombre o por el final de su ruta, solo entre los objetos activos
        public static GameObject Find(string name) =>
            objects.FirstOrDefault(o => o.activeInHierarchy && ("/" + PathOf(o)).EndsWith("/" + name));

        public static IEnumerable<GameObject> Active => objects.Where(o => o.activeInHierarchy).ToList();

        public static bool Tap(string name)
        {
            var target = Find(name);
            target?.SendMessage("OnMouseUpAsButton");
            return target != null;
        }

        // Como el onClick de un botón: el método público en los componentes del objeto
        public static bool Click(string name, string method)
        {
            var targets = Find(name)?.components.Select(c => (c, m: c.GetType().GetMethod(method, Type.EmptyTypes))).Where(t => t.m != null).ToList();
            targets?.ForEach(t => t.m.Invoke(t.c, BindingFlags.DoNotWrapExceptions, null, null, null));
            return targets?.Count > 0;
        }

        public static void Reset()
        {
            objects.ToList().ForEach(Destroy);
            destroys.Clear();
            invokes.Clear();
            routines.Clear();
            keysPressed.Clear();
            pendingScene = null;
            quit = false;
            clock = 0;
            frame = 0;
            Time.timeScale = 1;
            Screen.width = 1920;
            Screen.height = 1080;
            PlayerPrefs.folder = null;
            Vuforia.CameraDevice.Instance.modes.Clear();
        }

        internal static MethodInfo Method(Type type, string name, params Type[] types) =>
            type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);

        internal static void Send(Component c, string name, params object[] args) =>
            Method(c.GetType(), name, args.Select(a => a.GetType()).ToArray())?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static void Enable(GameObject go)
        {
            if (loading) return;
            foreach (var c in go.components.ToList())
            {
                if (!go.activeInHierarchy) return;
                if (c.on) continue;
                c.on = true;
                if (!c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
                Send(c, "OnEnable");
            }
            go.transform.children.ToList().ForEach(t => Enable(t.gameObject));
        }

        /// <summary>
        /// Clears the enabled flag on every component down the tree but sends no OnDisable, which
        /// Unity calls when a behaviour is disabled or its object becomes inactive.
        /// </summary>
        internal static void Disable(GameObject go)
        {
            go.components.ForEach(c => c.on = false);
            go.transform.children.ForEach(t => Disable(t.gameObject));
        }

        internal static void Step(Routine r)
        {
            if (!r.owner || !r.it.MoveNext()) return;
            r.endOfFrame = r.it.Current is WaitForEndOfFrame;
            r.until = clock + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
            r.frame = frame + 1;
            routines.Add(r);
        }

        static void Resume(Func<Routine, bool> ready)
        {
            foreach (var r in routines.Where(ready).ToList())
            {
                routines.Remove(r);
                Step(r);
            }
        }

        static void StartAll()
        {
            foreach (var c in Live().Where(c => c.on && !c.started))
            {
                c.started = true;
                Send(c, "Start");
            }
        }

        static List<Component> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();

        static GameObject Root(GameObject o) => o.transform.parent == null ? o : Root(o.transform.parent.gameObject);

        /// <summary>
        /// Marks the tree destroyed and drops it from the list without sending OnDestroy, which
        /// Unity calls on each destroyed behaviour.
        /// </summary>
        static void Destroy(GameObject go)
        {
            go.transform.children.ToList().ForEach(t => Destroy(t.gameObject));
            go.transform.parent = null;
            go.destroyed = true;
            go.components.ForEach(k => k.destroyed = true);
            objects.Remove(go);
        }
    }
}
