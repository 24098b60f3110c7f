// Stand-in for the Unity engine's player loop, plus the host side (not Unity's API) that example/
// and the tests use: register scene builders, make prefabs, run frames, press keys, tilt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        public const float FrameTime = 1f / 60f;

        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<KeyValuePair<Object, float>> destroyLater = new List<KeyValuePair<Object, float>>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int frameCount;
        private static string pendingScene;
        // While a scene's builder runs, nothing wakes: the fields are not set yet.
        private static bool building;

        public static bool QuitRequested { get; internal set; }

        public static string ActiveScene { get; private set; } = "";

        public static void RegisterScene(string name, Action build) {
            scenes[name] = build;
        }

        /// <summary>An object that stays out of every scene, as a prefab does, until instantiated.</summary>
        public static GameObject Prefab(string name) {
            return new GameObject(name) { prefab = true };
        }

        public static void SetApplication(string productName, string persistentDataPath) {
            Application.productName = productName;
            Application.persistentDataPath = persistentDataPath;
        }

        public static void Seed(int seed) {
            Random.generator = new System.Random(seed);
        }

        /// <summary>Holds the key down for the next frame.</summary>
        public static void PressKey(KeyCode key) {
            Input.pressed.Add(key);
        }

        public static void Tilt(Vector3 acceleration) {
            Input.acceleration = acceleration;
        }

        /// <summary>Destroys every object, kept ones too, and starts time anew.</summary>
        public static void Reset() {
            foreach (GameObject o in objects.ToList()) {
                Destroy(o);
            }
            destroyLater.Clear();
            pendingScene = null;
            Time.time = 0;
            Time.timeScale = 1;
            QuitRequested = false;
        }

        /// <summary>Runs frames of 1/60 s for the given span, at least one.</summary>
        public static void Run(float seconds) {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 0.001f));
            for (int i = 0; i < frames && !QuitRequested; i++) {
                Frame();
            }
        }

        public static void Frame() {
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down = new HashSet<KeyCode>(Input.pressed);
            Input.pressed.Clear();
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) {
                if (b.IsRunning) {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            // FixedUpdate runs once per 1/60 s frame here, and is still called when Time.timeScale
            // is 0. Unity steps it on its own fixed timestep (0.02 s by default), which can mean
            // several calls or none in a frame, and none while time is stopped.
            Each("FixedUpdate");
            Each("Update");
            foreach (MonoBehaviour b in Behaviours()) {
                b.RunDue();
            }
            Each("LateUpdate");
            foreach (KeyValuePair<Object, float> due in destroyLater.Where(d => Time.time >= d.Value).ToList()) {
                destroyLater.Remove(due);
                Destroy(due.Key);
            }
            Input.down.Clear();
            if (pendingScene != null) {
                LoadNow();
            }
        }

        public static IEnumerable<T> Active<T>() where T : Component {
            return objects.Where(o => o.Live).SelectMany(o => o.components.OfType<T>()).Where(c => c != null).ToList();
        }

        internal static void RequestLoad(string name) {
            pendingScene = name;
        }

        private static void LoadNow() {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) {
                Destroy(o);
            }
            ActiveScene = name;
            Debug.Log("Scene loaded: " + name);
            building = true;
            scenes[name]();
            building = false;
            // Every active behaviour of the new scene gets Awake and OnEnable once its fields are set.
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken)) {
                Wake(b);
            }
        }

        private static List<MonoBehaviour> Behaviours() {
            return Active<MonoBehaviour>().ToList();
        }

        private static void Each(string method) {
            foreach (MonoBehaviour b in Behaviours()) {
                if (b.IsRunning) {
                    Call(b, method, null);
                }
            }
        }

        internal static void Wake(GameObject root) {
            foreach (MonoBehaviour b in root.components.OfType<MonoBehaviour>().ToList()) {
                Wake(b);
            }
            foreach (Transform child in root.transform.children.ToList()) {
                Wake(child.gameObject);
            }
        }

        internal static void Wake(MonoBehaviour b) {
            if (building || !b.gameObject.Live) {
                return;
            }
            if (!b.awoken) {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            if (b.IsRunning) {
                Call(b, "OnEnable", null);
            }
        }

        internal static void Sleep(GameObject root, bool destroying) {
            foreach (Transform child in root.transform.children.ToList()) {
                if (destroying || child.gameObject.activeSelf) {
                    Sleep(child.gameObject, destroying);
                }
            }
            foreach (MonoBehaviour b in root.components.OfType<MonoBehaviour>().ToList()) {
                if (b.awoken && b.enabled && (root.Live || !destroying)) {
                    Call(b, "OnDisable", null);
                }
                if (destroying && b.awoken) {
                    Call(b, "OnDestroy", null);
                }
                b.Halt();
            }
        }

        internal static void Destroy(Object obj) {
            if (obj == null) {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null) {
                ((Component)obj).destroyed = true;
                (obj as MonoBehaviour)?.Halt();
                return;
            }
            // Destruction happens at once here, so the object compares equal to null straight
            // after Destroy. Unity puts off the actual destruction until after the current frame's
            // update loop.
            Sleep(go, true);
            go.transform.SetParent(null);
            MarkDestroyed(go);
        }

        private static void MarkDestroyed(GameObject go) {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static void DestroyLater(Object obj, float delay) {
            destroyLater.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        /// <summary>Calls a script's method by name, public or not, as the engine does.</summary>
        internal static void Call(MonoBehaviour b, string method, object argument) {
            for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (argument == null ? 0 : 1));
                if (m != null) {
                    try {
                        m.Invoke(b, argument == null ? null : new[] { argument });
                    } catch (TargetInvocationException e) {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return;
                }
            }
        }
    }
}
