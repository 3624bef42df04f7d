// The engine stand-in's frame runner (not the engine): it holds the scene, the registered scenes
// and prefabs, the settings, and runs frames at a fixed Time.deltaTime of 1/30 s. In each frame:
// Start for new active scripts, Update, due Invokes, coroutines, OnTriggerEnter between newly
// overlapping SphereColliders, OnMouseDown under a mouse press, OnGUI, then the frame's Destroys.
// What a player would see or hear is printed to Out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static TextWriter Out = Console.Out;

        /// <summary>
        /// Exceptions thrown by scripts are printed and kept here; the frame goes on, as in the engine.
        /// </summary>
        public static readonly List<string> Errors = new List<string>();

        /// <summary>
        /// Makes the blank placeholder prefab that Resources.Load gives for missing art.
        /// </summary>
        public static Func<string, GameObject> MissingArt;

        private static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Invocation> invocations = new List<Invocation>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Queue<Action> inputFrames = new Queue<Action>();
        private static HashSet<Tuple<SphereCollider, SphereCollider>> overlaps = new HashSet<Tuple<SphereCollider, SphereCollider>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static Dictionary<string, string> settings;
        private static string pendingLevel;
        private static int frame;
        internal static double now;

        private class Invocation
        {
            public MonoBehaviour behaviour;
            public string method;
            public double due;
            public float rate;
            public bool cancelled;
        }

        private class Routine
        {
            public MonoBehaviour behaviour;
            public IEnumerator body;
            public string name;
            public double resumeAt;
            public WWW www;
            public int steppedFrame;
            public bool stopped;
        }

        public static void Print(string line)
        {
            Out.WriteLine(line);
        }

        /// <summary>
        /// The device settings (stubs/device.settings beside the program): the activity's statics
        /// and the stand-ins' settings, one Key=Value a line.
        /// </summary>
        public static Dictionary<string, string> Settings
        {
            get
            {
                if (settings == null)
                {
                    settings = new Dictionary<string, string>();
                    string path = Path.Combine(AppContext.BaseDirectory, "device.settings");
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int equals = line.IndexOf('=');
                            if (!line.TrimStart().StartsWith("#") && equals > 0)
                                settings[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                        }
                }
                return settings;
            }
        }

        public static string Setting(string key)
        {
            string value;
            return Settings.TryGetValue(key, out value) ? value : null;
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Takes a GameObject out of the scene and keeps it as the asset Resources.Load(path) gives.
        /// </summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            Detach(prefab);
            assets[path] = prefab;
        }

        private static void Detach(GameObject gameObject)
        {
            scene.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
                Detach(child.gameObject);
        }

        internal static void Register(GameObject gameObject)
        {
            scene.Add(gameObject);
        }

        internal static Object Load(string path)
        {
            Object asset;
            if (assets.TryGetValue(path, out asset))
                return asset;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories).FirstOrDefault(f =>
                    string.Equals(Path.ChangeExtension(Path.GetRelativePath(folder, f), null).Replace('\\', '/'), path, StringComparison.OrdinalIgnoreCase))
                : null;
            if (file != null)
                asset = new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
            else
            {
                // When a path has no registered asset and no file, it gives a detached placeholder
                // and caches it. In this stub that is MissingArt's object or an empty GameObject
                // named by the path. Unity's Resources.Load gives null for a missing asset.
                GameObject placeholder = MissingArt != null ? MissingArt(path.Substring(path.LastIndexOf('/') + 1)) : new GameObject(path);
                Detach(placeholder);
                asset = placeholder;
            }
            assets[path] = asset;
            return asset;
        }

        /// <summary>
        /// Clears the scene at the end of this frame and runs the builder registered under name.
        /// </summary>
        public static void LoadLevel(string name)
        {
            pendingLevel = name;
        }

        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                Call(behaviour, "OnApplicationFocus", focus);
        }

        /// <summary>
        /// Queues a mouse press at a screen point for the next frame and its release, there or at
        /// releasePoint, for the one after.
        /// </summary>
        public static void Click(Vector2 screenPoint, Vector2? releasePoint = null)
        {
            inputFrames.Enqueue(() => Input.Set(screenPoint, true, false, new Touch[0]));
            inputFrames.Enqueue(() => Input.Set(releasePoint ?? screenPoint, false, true, new Touch[0]));
        }

        /// <summary>
        /// Queues one finger down at a screen point, held for the given time, then lifted.
        /// </summary>
        public static void Touch(Vector2 screenPoint, float seconds)
        {
            int held = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
            for (int i = 0; i <= held; i++)
            {
                TouchPhase phase = i == 0 ? TouchPhase.Began : i == held ? TouchPhase.Ended : TouchPhase.Stationary;
                inputFrames.Enqueue(() => Input.Set(Input.mousePosition, false, false,
                    new[] { new Touch { fingerId = 0, position = screenPoint, phase = phase } }));
            }
        }

        public static int PendingInputFrames
        {
            get { return inputFrames.Count; }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.deltaTime);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            now += Time.deltaTime;
            if (inputFrames.Count > 0)
                inputFrames.Dequeue()();
            else
                Input.Set(Input.mousePosition, false, false, new Touch[0]);

            for (bool again = true; again; )
            {
                again = false;
                foreach (MonoBehaviour behaviour in Behaviours())
                    if (!behaviour.started && behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start", null);
                        again = true;
                    }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, "Update", null);
            RunInvocations();
            RunRoutines();
            RunTriggers();
            if (Input.GetMouseButtonDown(0))
                MouseDown();
            GUI.drawn.Clear();
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, "OnGUI", null);
            foreach (Object obj in destroyQueue.ToArray())
                DestroyNow(obj);
            destroyQueue.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                // Every scene object is destroyed here. Unity keeps the objects marked with
                // DontDestroyOnLoad across a level load.
                foreach (GameObject gameObject in scene.ToArray())
                    DestroyNow(gameObject);
                invocations.Clear();
                routines.Clear();
                overlaps.Clear();
                // A name never passed to RegisterScene throws KeyNotFoundException here. Unity's
                // level loading logs an error for an unknown level instead.
                scenes[level]();
            }
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject gameObject in scene.ToArray())
                foreach (Component component in gameObject.components)
                    if (component is MonoBehaviour && !component.destroyed)
                        found.Add((MonoBehaviour)component);
            return found;
        }

        /// <summary>
        /// Scripts and other components of the given type on active scene objects.
        /// </summary>
        public static List<Component> FindComponents(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (GameObject gameObject in scene.ToArray())
                if (gameObject.activeInHierarchy)
                    foreach (Component component in gameObject.components)
                        if (!component.destroyed && type.IsInstanceOfType(component))
                            found.Add(component);
            return found;
        }

        internal static GameObject Find(string name)
        {
            // The name is compared whole, so a name containing '/' only matches an object with
            // exactly that name. Unity's GameObject.Find reads '/' as a path through the
            // hierarchy.
            foreach (GameObject gameObject in scene)
                if (gameObject.name == name && gameObject.activeInHierarchy)
                    return gameObject;
            return null;
        }

        private static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = method;
            }
            return method;
        }

        /// <summary>
        /// Calls a script method by name, as the engine's messages do; false when it has none.
        /// </summary>
        internal static bool Call(MonoBehaviour behaviour, string name, object value)
        {
            MethodInfo method = Method(behaviour.GetType(), name);
            if (method == null)
                return false;
            Invoke(behaviour, method, value);
            return true;
        }

        internal static object Run(MonoBehaviour behaviour, string name, object value)
        {
            MethodInfo method = Method(behaviour.GetType(), name);
            if (method == null)
                throw new MissingMethodException(behaviour.GetType().Name, name);
            return Invoke(behaviour, method, value);
        }

        private static object Invoke(MonoBehaviour behaviour, MethodInfo method, object value)
        {
            try
            {
                return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Fail(behaviour.GetType().Name + "." + method.Name, e.InnerException);
                return null;
            }
        }

        private static void Fail(string where, Exception e)
        {
            string line = "[error] " + where + ": " + e.GetType().Name + ": " + e.Message;
            Errors.Add(line + Environment.NewLine + e.StackTrace);
            Print(line);
        }

        internal static void AddInvoke(MonoBehaviour behaviour, string method, float time, float rate)
        {
            invocations.Add(new Invocation { behaviour = behaviour, method = method, due = now + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour behaviour, string method)
        {
            foreach (Invocation invocation in invocations)
                if (invocation.behaviour == (Object)behaviour && (method == null || invocation.method == method))
                    invocation.cancelled = true;
            invocations.RemoveAll(i => i.cancelled);
        }

        /// <summary>
        /// Invokes keep running on inactive objects and stop when the script is destroyed; a repeat
        /// rate shorter than a frame catches up within the frame.
        /// </summary>
        private static void RunInvocations()
        {
            List<Invocation> due = invocations.ToList();
            while (true)
            {
                Invocation next = due.Where(i => !i.cancelled && i.due <= now + 1e-6).OrderBy(i => i.due).FirstOrDefault();
                if (next == null)
                    break;
                if (next.behaviour.destroyed)
                {
                    next.cancelled = true;
                    continue;
                }
                if (next.rate < 0)
                    next.cancelled = true;
                else
                    next.due += Math.Max(next.rate, 1e-3);
                // When the method name does not exist on the script, Call returns false and
                // nothing is reported. Unity logs an error that the invoked method could not be
                // called.
                Call(next.behaviour, next.method, null);
            }
            invocations.RemoveAll(i => i.cancelled);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour behaviour, IEnumerator body, string name)
        {
            if (body == null)
                return null;
            Routine routine = new Routine { behaviour = behaviour, body = body, name = name };
            if (Step(routine))
                routines.Add(routine);
            return new Coroutine();
        }

        internal static void StopCoroutine(MonoBehaviour behaviour, string name)
        {
            foreach (Routine routine in routines)
                if (routine.behaviour == (Object)behaviour && routine.name == name)
                    routine.stopped = true;
        }

        private static bool Step(Routine routine)
        {
            routine.steppedFrame = frame;
            try
            {
                if (!routine.body.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Fail(routine.behaviour.GetType().Name + " coroutine", e);
                return false;
            }
            object current = routine.body.Current;
            routine.www = current as WWW;
            // Only WaitForSeconds delays the coroutine, and a WWW waits for its reply. Any other
            // yielded value, including the Coroutine from a nested StartCoroutine, resumes it in
            // the next frame. Unity instead makes an outer coroutine wait until the nested one has
            // finished.
            routine.resumeAt = current is WaitForSeconds ? now + ((WaitForSeconds)current).seconds : 0;
            return !routine.stopped;
        }

        /// <summary>
        /// A coroutine waiting on a WWW blocks the frame until the reply is in, so a reply always
        /// comes back in the next frame.
        /// </summary>
        private static void RunRoutines()
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.stopped || routine.behaviour.destroyed || !routine.behaviour.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                    continue;
                }
                if (routine.steppedFrame == frame || (routine.www == null && routine.resumeAt > now + 1e-6))
                    continue;
                // Here the whole frame waits for the reply. In Unity a WWW downloads in the
                // background, frames keep running, and the coroutine resumes in whatever frame the
                // download finishes.
                if (routine.www != null)
                    routine.www.Wait();
                if (!Step(routine))
                    routines.Remove(routine);
            }
        }

        private static List<SphereCollider> Colliders()
        {
            return FindComponents(typeof(SphereCollider)).Cast<SphereCollider>().Where(c => c.enabled).ToList();
        }

        private static Vector3 Centre(SphereCollider collider)
        {
            return collider.transform.position + collider.center;
        }

        private static void RunTriggers()
        {
            List<SphereCollider> colliders = Colliders();
            HashSet<Tuple<SphereCollider, SphereCollider>> current = new HashSet<Tuple<SphereCollider, SphereCollider>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    // Overlap is tested on the x and y of the centres only, ignoring z. Only
                    // SphereColliders take part, and no Rigidbody is needed. Unity tests its
                    // colliders in 3D and raises OnTriggerEnter only when one of the pair has a
                    // Rigidbody.
                    Vector2 between = (Vector2)Centre(a) - (Vector2)Centre(b);
                    if (between.magnitude > a.radius + b.radius)
                        continue;
                    Tuple<SphereCollider, SphereCollider> pair = Tuple.Create(a, b);
                    current.Add(pair);
                    if (overlaps.Contains(pair))
                        continue;
                    foreach (Component script in a.gameObject.components.ToArray())
                        if (script is MonoBehaviour && !script.destroyed)
                            Call((MonoBehaviour)script, "OnTriggerEnter", b);
                    foreach (Component script in b.gameObject.components.ToArray())
                        if (script is MonoBehaviour && !script.destroyed)
                            Call((MonoBehaviour)script, "OnTriggerEnter", a);
                }
            overlaps = current;
        }

        private static void MouseDown()
        {
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The hit is the enabled SphereCollider whose circle in x and y holds the point,
            // choosing the lowest z. Unity instead sends OnMouseDown to the first collider of any
            // shape that a ray from the camera hits.
            SphereCollider hit = Colliders()
                .Where(c => ((Vector2)Centre(c) - (Vector2)point).magnitude <= c.radius)
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
            if (hit != null)
                foreach (Component script in hit.gameObject.components.ToArray())
                    if (script is MonoBehaviour && !script.destroyed)
                        Call((MonoBehaviour)script, "OnMouseDown", null);
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject source = original as GameObject;
            // Only a GameObject can be cloned here. Unity's Instantiate also takes a component,
            // clones its GameObject and returns the matching component of the copy.
            if (source == null)
                throw new ArgumentException("Instantiate takes a GameObject here: " + original);
            GameObject copy = CloneTree(source, null);
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            return copy;
        }

        private static GameObject CloneTree(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelf = source.activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components)
                if (!(component is Transform) && !component.destroyed)
                    copy.Attach(component.CloneForInstantiate());
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, copy.transform);
            return copy;
        }

        internal static void Destroy(Object obj, bool immediate)
        {
            if (obj == null)
                return;
            if (immediate)
                DestroyNow(obj);
            else if (!destroyQueue.Contains(obj))
                destroyQueue.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            GameObject gameObject = obj as GameObject;
            if (gameObject == null)
            {
                Component component = (Component)obj;
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                if (component is MonoBehaviour)
                    Call((MonoBehaviour)component, "OnDestroy", null);
                return;
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
                DestroyNow(child.gameObject);
            foreach (Component component in gameObject.components.ToArray())
            {
                component.destroyed = true;
                if (component is MonoBehaviour)
                    Call((MonoBehaviour)component, "OnDestroy", null);
            }
            gameObject.destroyed = true;
            if (gameObject.transform.parent != null)
                gameObject.transform.parent.children.Remove(gameObject.transform);
            scene.Remove(gameObject);
        }
    }
}
