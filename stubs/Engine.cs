// Stand-in for Unity's player loop, time, input, PlayerPrefs and SceneManager: the example calls
// Frame to run one frame of 1/Application.targetFrameRate s (50 by default); scenes are builders
// that the example supplies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static int scene = -1;
        static int frame, pendingScene = -1;
        static bool loading;
        static readonly List<GameObject> destroyQueue = new List<GameObject>();
        static readonly List<(Component owner, IEnumerator routine, int frame)> coroutines = new List<(Component, IEnumerator, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static int Frames => frame;

        /// <summary>
        /// A fresh engine: every object is gone, clocks and input start again, and PlayerPrefs use
        /// the file named (null: memory only).
        /// </summary>
        public static void Reset(string prefsPath = null)
        {
            objects.ForEach(o => { o.destroyed = true; o.components.ForEach(c => c.destroyed = true); });
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            touching.Clear();
            loads.Clear();
            MEC.Timing.KillCoroutines();
            LeanTween.cancelAll();
            Time.time = 0;
            Time.timeScale = 1;
            Application.targetFrameRate = 50;
            Input.axes.Clear();
            PlayerPrefs.Open(prefsPath);
            frame = 0;
            pendingScene = -1;
            scene = -1;
        }

        /// <summary>
        /// Builds a scene: every Awake and OnEnable runs after the builder has set the fields.
        /// </summary>
        public static void Load(int index)
        {
            scene = index;
            loading = true;
            SceneManager.scenes[index]();
            loading = false;
            foreach (var o in objects.ToList().Where(o => o.activeInHierarchy && o.components.Any(c => !c.awoken)))
            {
                Enable(o, true);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds * Application.targetFrameRate); i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            foreach (var c in Live().Where(c => !c.started).ToList())
            {
                if (c.gameObject.activeInHierarchy && !c.destroyed)
                {
                    c.started = true;
                    if (Send(c, "Start") is IEnumerator routine && routine.MoveNext())
                    {
                        coroutines.Add((c, routine, frame));
                    }
                }
            }
            foreach (var c in Live().Where(c => c.started).ToList())
            {
                if (c.gameObject.activeInHierarchy && !c.destroyed)
                {
                    // Only Update is sent each frame; FixedUpdate and LateUpdate, which Unity also
                    // calls, are never sent here.
                    Send(c, "Update");
                }
            }
            // Triggers are checked after Update here, whereas Unity runs its physics step,
            // including trigger messages, before Update.
            Triggers();
            foreach (var co in coroutines.ToList().Where(co => co.frame < frame))
            {
                if (co.owner.destroyed || !co.routine.MoveNext())
                {
                    coroutines.Remove(co);
                }
            }
            MEC.Timing.Step();
            LeanTween.Step();
            Input.keys.Clear();
            foreach (var op in loads.ToList().Where(op => op.allowSceneActivation && op.progress >= 0.9f))
            {
                loads.Remove(op);
                pendingScene = op.scene;
                op.isDone = true;
            }
            if (pendingScene >= 0)
            {
                int next = pendingScene;
                pendingScene = -1;
                destroyQueue.AddRange(objects.Where(o => !Root(o).kept));
                DestroyQueued();
                Load(next);
            }
            DestroyQueued();
            Time.time += Time.deltaTime;
            frame++;
        }

        internal static void LoadScene(int index) => pendingScene = index;

        internal static void Destroy(GameObject o) => destroyQueue.Add(o);

        internal static IEnumerable<GameObject> Subtree(GameObject root) => objects.Where(o => o.transform.IsUnder(root.transform)).ToList();

        /// <summary>
        /// Sends Awake (the first time) and OnEnable, or OnDisable, to the object's components.
        /// </summary>
        internal static void Enable(GameObject o, bool on)
        {
            if (loading)
            {
                return;
            }
            foreach (var c in o.components.ToList())
            {
                if (on && !c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
                if (on || c.awoken)
                {
                    Send(c, on ? "OnEnable" : "OnDisable");
                }
            }
        }

        static IEnumerable<Component> Live() => objects.ToList().SelectMany(o => o.components.ToList());

        static GameObject Root(GameObject o) => o.transform.parent == null ? o : Root(o.transform.parent.gameObject);

        static void DestroyQueued()
        {
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.SelectMany(Subtree).Distinct().ToList();
                destroyQueue.Clear();
                foreach (var o in batch.Where(o => !o.destroyed))
                {
                    foreach (var c in o.components.Where(c => c.awoken))
                    {
                        if (o.activeInHierarchy)
                        {
                            Send(c, "OnDisable");
                        }
                        Send(c, "OnDestroy");
                    }
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                    objects.Remove(o);
                }
            }
        }

        /// <summary>
        /// Active colliders touch while the distance between them is at most the sum of their radii.
        /// </summary>
        static void Triggers()
        {
            var colliders = Live().OfType<Collider>().Where(c => c.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    // Each collider counts as a sphere of its radius around its position, and no
                    // Rigidbody or isTrigger flag is needed, unlike Unity's trigger messages.
                    if (a.gameObject != b.gameObject && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
                    {
                        now.Add((a, b));
                        Touch(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
                    }
                }
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)))
            {
                Touch(a, b, "OnTriggerExit");
            }
            touching = now;
        }

        static void Touch(Collider a, Collider b, string message)
        {
            a.gameObject.components.ToList().ForEach(c => Send(c, message, b));
            b.gameObject.components.ToList().ForEach(c => Send(c, message, a));
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static object Send(Component c, string message, params object[] args)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
            {
                methods[key] = m = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (m == null || c.destroyed || !c.gameObject.activeInHierarchy && message.StartsWith("OnTrigger"))
            {
                return null;
            }
            return m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Time
    {
        public static float time;
        public static float timeScale = 1;
        /// <summary>
        /// The step is fixed at timeScale / targetFrameRate, which is 0.02 s at 50 frames per
        /// second, whereas Unity measures the real frame time.
        /// </summary>
        public static float deltaTime => timeScale / Application.targetFrameRate;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        /// <summary>
        /// The value is returned exactly as set, with no smoothing, unlike Unity's GetAxis, which
        /// eases keyboard axes toward their target.
        /// </summary>
        public static float GetAxis(string axis) => axes.TryGetValue(axis, out float v) ? v : 0;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string path;

        internal static void Open(string file)
        {
            path = file;
            values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;

        /// <summary>
        /// Each call rewrites the whole file at once, whereas Unity writes on Save or on quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (path != null)
            {
                File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
            }
        }
    }

    public class AsyncOperation
    {
        internal int scene, frame;
        public bool allowSceneActivation = true;
        public bool isDone;
        /// <summary>
        /// Progress is 0 in the frame the load starts and 0.9 after that, never 1, whereas Unity
        /// reports 1 once the load is done.
        /// </summary>
        public float progress => Engine.Frames > frame ? 0.9f : 0f;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Scene builders by build index, supplied by the example (0 menu, 1 stage).
        /// </summary>
        public static Action[] scenes;

        /// <summary>
        /// Switches at the end of the frame.
        /// </summary>
        public static void LoadScene(int index) => Engine.LoadScene(index);

        public static AsyncOperation LoadSceneAsync(int index)
        {
            var op = new AsyncOperation { scene = index, frame = Engine.Frames };
            Engine.loads.Add(op);
            return op;
        }
    }
}
