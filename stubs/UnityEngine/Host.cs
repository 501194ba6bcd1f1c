// Host-facing part of the engine stand-in, for the example and the tests only: it keeps the world,
// plays frames of 0.02 s as Unity's player loop does (Start, FixedUpdate on scaled time, Update,
// Invoke, coroutines, scene loads, Destroy at the end of the frame), builds the scenes registered
// for their build indexes, and stands in for the player: keys, clicks, touching and leaving triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Advertisements;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public const float frameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<(GameObject obj, double time)> destroys = new List<(GameObject, double)>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double scaledTime, fixedTime;
        static int frame;
        static bool building;
        internal static int activeScene;

        /// <summary>Every object of the world, scene and DontDestroyOnLoad, but no prefab.</summary>
        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>Set by Application.Quit: the run has ended.</summary>
        public static bool quit { get; internal set; }

        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        /// <summary>Marks a built tree as a prefab: a template outside the scene.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (GameObject o in Tree(root)) { o.isPrefab = true; objects.Remove(o); }
            return root;
        }

        /// <summary>Destroys all but DontDestroyOnLoad objects, builds the scene, then wakes it.</summary>
        public static void LoadScene(int buildIndex)
        {
            foreach (GameObject o in objects.ToList())
                if (!Root(o).dontDestroyOnLoad) Remove(o);
            activeScene = buildIndex;
            int first = objects.Count;
            building = true;
            scenes[buildIndex]();
            building = false;
            foreach (GameObject o in objects.Skip(first).Where(o => o.transform.parent == null).ToList()) Activated(o);
        }

        public static void Step()
        {
            frame++;
            // Every frame lasts exactly 0.02 s scaled by timeScale, unlike Unity, where the frame
            // length varies.
            Time.deltaTime = frameTime * Time.timeScale;
            // Real time advances by exactly 0.02 s per frame, even when timeScale is 0, unlike
            // Unity, where it follows the wall clock.
            Time.realtimeSinceStartup += frameTime;
            scaledTime += Time.deltaTime;
            foreach (MonoBehaviour b in Live())
                if (!b.started && Running(b)) { b.started = true; Call(b, "Start"); }
            for (; fixedTime + frameTime <= scaledTime + 1e-6; fixedTime += frameTime) FixedStep();
            foreach (MonoBehaviour b in Live())
                if (b.started && Running(b)) Call(b, "Update");
            RunInvokes();
            RunCoroutines();
            RunLoads();
            RunDestroys();
            keysDown.Clear();
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameTime) && !quit; i++) Step();
        }

        /// <summary>Holds the key down for one frame.</summary>
        public static void Press(KeyCode key)
        {
            keysDown.Add(key);
            Step();
        }

        /// <summary>Clicks the visible button or toggle of that name; a button that is not
        /// interactable does nothing. False when there is none.</summary>
        public static bool Click(string name)
        {
            GameObject o = objects.Find(g => g.name == name && g.GetComponent<Selectable>() != null && Visible(g));
            if (o == null) return false;
            Selectable selectable = o.GetComponent<Selectable>();
            if (!selectable.interactable) return true;
            if (selectable is Button button) button.onClick.Invoke();
            else if (selectable is Toggle toggle) toggle.isOn = !toggle.isOn;
            return true;
        }

        /// <summary>Active, and on no disabled canvas.</summary>
        public static bool Visible(GameObject o)
        {
            if (!o.activeInHierarchy) return false;
            for (Transform t = o.transform; t != null; t = t.parent)
                if (t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled) return false;
            return true;
        }

        /// <summary>The player enters the trigger of the active object of that name.</summary>
        public static bool Touch(string name) => Trigger(name, "OnTriggerEnter");

        public static bool Leave(string name) => Trigger(name, "OnTriggerExit");

        // As in Unity, both sides hear it, disabled scripts too.
        static bool Trigger(string name, string message)
        {
            GameObject other = GameObject.Find(name), player = GameObject.FindGameObjectWithTag("Player");
            Collider otherCollider = other?.GetComponent<Collider>(), playerCollider = player?.GetComponent<Collider>();
            if (otherCollider == null || playerCollider == null) return false;
            foreach (MonoBehaviour b in other.components.OfType<MonoBehaviour>().ToList()) Call(b, message, playerCollider);
            foreach (MonoBehaviour b in player.components.OfType<MonoBehaviour>().ToList()) Call(b, message, otherCollider);
            return true;
        }

        /// <summary>Ends the run: every object is gone and the engine is as at launch.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList()) Remove(o);
            invokes.Clear();
            coroutines.Clear();
            loads.Clear();
            destroys.Clear();
            keysDown.Clear();
            scaledTime = fixedTime = 0;
            activeScene = 0;
            quit = false;
            Time.timeScale = 1f;
            PlayerPrefs.Forget();
            SystemInfo.supportsAccelerometer = false;
            Application.internetReachability = Application.Probe();
            SplashScreen.isVisible = true;
            Advertisement.shownCount = 0;
        }

        internal static IEnumerable<GameObject> Tree(GameObject o) =>
            new[] { o }.Concat(o.transform.children.SelectMany(c => Tree(c.gameObject)));

        static GameObject Root(GameObject o) => o.transform.parent == null ? o : Root(o.transform.parent.gameObject);

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            foreach (Component c in o.components) c.destroyed = true;
            objects.Remove(o);
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Running(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        // Awake once when first active, then OnEnable, down the tree.
        internal static void Activated(GameObject o)
        {
            if (building || !o.activeInHierarchy) return;
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                if (b.enabled && o.activeInHierarchy) Call(b, "OnEnable");
            }
            foreach (Transform child in o.transform.children.ToList()) Activated(child.gameObject);
        }

        internal static void Deactivated(GameObject o)
        {
            if (building) return;
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken && b.enabled) Call(b, "OnDisable");
            foreach (Transform child in o.transform.children.ToList())
                if (child.gameObject.activeSelf) Deactivated(child.gameObject);
        }

        /// <summary>Calls the script's message method, if it has one, as Unity does.</summary>
        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A script's exception is rethrown and ends the run, unlike Unity, which logs it and
            // goes on with the next call.
            try { method?.Invoke(b, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static void FixedStep()
        {
            foreach (MonoBehaviour b in Live())
                if (b.started && Running(b)) Call(b, "FixedUpdate");
            foreach (GameObject o in objects.Where(o => o.activeInHierarchy).ToList())
                if (o.GetComponent<Rigidbody>() is Rigidbody body) o.transform.position += body.velocity * frameTime;
        }

        internal class Invocation
        {
            internal MonoBehaviour target;
            internal string method;
            internal double time;
            internal float repeat;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) =>
            invokes.Add(new Invocation { target = target, method = method, time = scaledTime + time, repeat = repeat });

        static void RunInvokes()
        {
            Invocation next;
            while ((next = invokes.Where(i => i.time <= scaledTime + 1e-6).OrderBy(i => i.time).FirstOrDefault()) != null)
            {
                if (next.repeat > 0 && next.target != null) next.time += next.repeat;
                else invokes.Remove(next);
                if (next.target != null) Call(next.target, next.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, frame = frame };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            // Only a Coroutine and WaitForSeconds are waited on. Any other yielded value, an
            // AsyncOperation included, resumes on the next frame, whereas Unity waits for an
            // AsyncOperation to finish.
            c.waitFor = c.routine.Current as Coroutine;
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? scaledTime + wait.seconds : 0;
        }

        // Stopped with their object; resumed each frame once what they wait for is over.
        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.frame != frame && (c.waitFor == null || c.waitFor.done) && c.resumeAt <= scaledTime + 1e-6) Advance(c);
            }
        }

        internal static AsyncOperation LoadAsync(int scene)
        {
            AsyncOperation op = new AsyncOperation { scene = scene };
            loads.Add(op);
            return op;
        }

        // Progress climbs over frames to exactly 0.9, then waits for allowSceneActivation.
        static void RunLoads()
        {
            foreach (AsyncOperation op in loads.ToList())
            {
                // Progress climbs 0.25, 0.5, 0.75, then 0.9, one step a frame, unlike Unity, where
                // it follows the actual loading work.
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.25f);
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    LoadScene(op.scene);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
        }

        internal static void Destroy(GameObject obj, float t) => destroys.Add((obj, scaledTime + t));

        static void RunDestroys()
        {
            foreach (var d in destroys.Where(d => d.time <= scaledTime + 1e-6).ToList())
            {
                destroys.Remove(d);
                if (d.obj == null) continue;
                if (d.obj.activeInHierarchy) Deactivated(d.obj);
                d.obj.transform.parent?.children.Remove(d.obj.transform);
                foreach (GameObject o in Tree(d.obj).ToList()) Remove(o);
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Coroutine waitFor;
        internal double resumeAt;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class AsyncOperation
    {
        internal int scene;
        public bool allowSceneActivation { get; set; } = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
