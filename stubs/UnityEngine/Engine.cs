// Stand-in for the Unity engine: the player loop that the host drives (frames, scenes, assets, coroutines, invokes, triggers, drags).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Time here is counted only in frames of 1/30 s, advanced by Step. Unlike Unity, no real
        /// clock drives the frames, so Now, waits and invokes all move in steps of 1/30 s.
        /// </summary>
        const int FramesPerSecond = 30;

        class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public int ResumeFrame;
            public AsyncOperation Operation;
        }

        class Invocation
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Next, Rate;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<string, GameObject>> prefabs = new Dictionary<string, Func<string, GameObject>>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> doomed = new List<Object>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static bool building;
        static int assetDepth;
        static string pendingScene;
        static AsyncOperation pendingOperation;

        /// <summary>Where print and the engine's messages go.</summary>
        public static TextWriter Log = Console.Out;

        /// <summary>Exceptions the scripts threw (logged and passed over, as Unity does).</summary>
        public static readonly List<string> Errors = new List<string>();

        static int Frame;

        /// <summary>The objects without a parent, in the scene and kept across scenes.</summary>
        public static IEnumerable<GameObject> Roots => Objects.Where(o => o.transform.parent == null).ToArray();

        public static string SceneName { get; private set; }

        public static bool QuitRequested { get; internal set; }

        static double Now => (double)Frame / FramesPerSecond;

        /// <summary>Forgets every object, scene builder, asset and timer.</summary>
        public static void Reset()
        {
            Objects.Clear(); scenes.Clear(); prefabs.Clear(); assets.Clear();
            routines.Clear(); invokes.Clear(); doomed.Clear(); touching.Clear();
            Errors.Clear();
            Frame = 0; SceneName = null; QuitRequested = false; pendingScene = null;
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Builds the prefabs under a Resources path (the last part of the path is passed on).</summary>
        public static void RegisterPrefab(string folder, Func<string, GameObject> build) => prefabs[folder] = build;

        /// <summary>Objects made inside build are assets: outside any scene, never awake, only copied by Instantiate.</summary>
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            assetDepth++;
            try { return build(); }
            finally { assetDepth--; }
        }

        internal static void Created(GameObject go)
        {
            if (assetDepth > 0)
                go.asset = true;
            else
                Objects.Add(go);
        }

        /// <summary>
        /// Unlike Resources.Load in Unity, which gives null for a missing asset, this always
        /// returns something. A GameObject comes from the builder registered for its folder (the
        /// path minus its last part, slash kept) or for the whole path, else from a placeholder.
        /// Any other type becomes a new blank instance. For example,
        /// GameObject:Prefab/ToWork/Topic3 is built with folder Prefab/ToWork/ and name Topic3,
        /// then cached.
        /// </summary>
        internal static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (assets.TryGetValue(key, out var found))
                return found;
            string last = path.Substring(path.LastIndexOf('/') + 1);
            Object asset;
            if (type == typeof(GameObject))
            {
                string folder = path.Substring(0, path.Length - last.Length);
                asset = BuildAsset(() => prefabs.TryGetValue(folder, out var build) || prefabs.TryGetValue(path, out build)
                    ? build(last) : Placeholder(last));
            }
            else
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = last;
            }
            return assets[key] = asset;
        }

        /// <summary>A blank prefab: an Image whose sprite has the prefab's name.</summary>
        static GameObject Placeholder(string name)
        {
            var go = new GameObject(name);
            go.AddComponent<UI.Image>().sprite = new Sprite { name = name };
            return go;
        }

        /// <summary>
        /// Unlike Unity, which returns only the assets it finds, this always returns 128 objects,
        /// named last_0 to last_127 under the path.
        /// </summary>
        internal static T[] LoadAll<T>(string path) where T : Object
        {
            string last = path.Substring(path.LastIndexOf('/') + 1);
            return Enumerable.Range(0, 128).Select(i => (T)Load(path + "/" + last + "_" + i, typeof(T))).ToArray();
        }

        // ---------- life cycle ----------

        /// <summary>Awake for every behaviour of an active object (and its active children) that has not had it.</summary>
        internal static void Awaken(GameObject go)
        {
            if (building || go.asset || go.destroyed || !go.activeInHierarchy)
                return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
            }
            foreach (var child in go.transform.children.ToArray())
                Awaken(child.gameObject);
        }

        static IEnumerable<MonoBehaviour> Live() => Objects.ToArray()
            .Where(o => !o.destroyed && o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());

        /// <summary>One frame of 1/30 s: Start, Update, coroutines, invokes, triggers, then the end of the frame.</summary>
        public static void Step()
        {
            Frame++;
            foreach (var mb in Live())
            {
                if (mb.awoken && !mb.started && mb.enabled && !mb.destroyed)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (var mb in Live())
            {
                if (mb.started && mb.enabled && !mb.destroyed)
                    Call(mb, "Update");
            }
            foreach (var r in routines.ToArray())
            {
                if (r.Owner.destroyed || !r.Owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (r.ResumeFrame <= Frame && (r.Operation == null || r.Operation.isDone))
                    Advance(r);
            }
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i))
                    continue;
                if (i.Owner.destroyed)
                    invokes.Remove(i);
                else if (Now >= i.Next - 1e-6)
                {
                    while (i.Next <= Now + 1e-6)
                        i.Next += i.Rate;
                    Call(i.Owner, i.Method);
                }
            }
            UpdateTriggers();
            foreach (var obj in doomed.ToArray())
            {
                if (obj is GameObject go)
                {
                    go.transform.parentTransform?.children.Remove(go.transform);
                    go.transform.parentTransform = null;
                    Kill(go);
                }
                else if (obj is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            doomed.Clear();
            Objects.RemoveAll(o => o.destroyed);
            Input.EndFrame();
            if (pendingScene != null)
                SwitchScene();
        }

        /// <summary>Runs frames for that many seconds.</summary>
        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * FramesPerSecond - 1e-4);
            for (int i = 0; i < frames && !QuitRequested; i++)
                Step();
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !doomed.Contains(obj))
                doomed.Add(obj);
        }

        /// <summary>
        /// Only flags are set here: unlike Unity, no OnDisable or OnDestroy message reaches the
        /// scripts.
        /// </summary>
        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components)
                c.destroyed = true;
            foreach (var child in go.transform.children)
                Kill(child.gameObject);
        }

        // ---------- scenes ----------

        internal static AsyncOperation RequestScene(string name)
        {
            pendingScene = name;
            return pendingOperation = new AsyncOperation();
        }

        /// <summary>At the end of the frame: everything not kept by DontDestroyOnLoad goes, the new scene is built, then woken.</summary>
        static void SwitchScene()
        {
            string name = pendingScene;
            var operation = pendingOperation;
            pendingScene = null;
            operation.isDone = true;
            if (!scenes.TryGetValue(name, out var build))
            {
                Log.WriteLine("Scene '" + name + "' is missing: no builder for it yet");
                return;
            }
            foreach (var go in Objects.Where(o => o.transform.parent == null && !o.persistent).ToArray())
                Kill(go);
            Objects.RemoveAll(o => o.destroyed);
            SceneName = name;
            Log.WriteLine("== scene " + name + " ==");
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var go in Objects.ToArray())
                Awaken(go);
        }

        // ---------- Instantiate ----------

        /// <summary>Copies a whole hierarchy with its components; references inside it point at the copies.</summary>
        internal static GameObject Clone(GameObject original)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component source)
                    CopyFields(source, (Component)pair.Value, map);
            }
            Awaken(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Skip(1))
            {
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(component);
                map[c] = component;
            }
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>The engine's own fields, and the public fields of scripts, as Unity serializes them.</summary>
        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields of script types are skipped even when they carry
                    // SerializeField, which Unity would copy. Readonly and NonSerialized fields
                    // are skipped too.
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || (!f.IsPublic && type.Assembly != typeof(Engine).Assembly))
                        continue;
                    f.SetValue(copy, Remap(f.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Events.UnityEvent e:
                    return e.Copy(target => (Object)Remap(target, map));
                case Array array:
                    var arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                        arrayCopy.SetValue(Remap(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list:
                    var listCopy = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list)
                        listCopy.Add(Remap(item, map));
                    return listCopy;
            }
            return value;
        }

        // ---------- calling scripts ----------

        /// <summary>Calls a method by name (private ones too), as Unity's messages do; a string argument is converted
        /// to the parameter's type (numbers, or an object of that name). Exceptions are logged and passed over.</summary>
        internal static object Call(object target, string method, params object[] args)
        {
            var key = (target.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out var info))
                methods[key] = info = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
            if (info == null)
                return null;
            var parameters = info.GetParameters();
            for (int i = 0; i < args.Length; i++)
                args[i] = Convert(args[i], parameters[i].ParameterType);
            try
            {
                return info.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(target.GetType().Name + "." + method, e.InnerException);
                return null;
            }
        }

        static object Convert(object arg, Type type)
        {
            if (!(arg is string s) || type == typeof(string))
                return arg;
            if (typeof(Object).IsAssignableFrom(type))
            {
                var go = GameObject.Find(s);
                return type == typeof(GameObject) ? go : go?.components.FirstOrDefault(type.IsInstanceOfType);
            }
            return System.Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static void Report(string where, Exception e)
        {
            string message = "Error in " + where + ": " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim();
            Errors.Add(message);
            Log.WriteLine(message);
        }

        /// <summary>Sends a message to every script on the object, as SendMessage or an animation event does.</summary>
        public static void SendMessage(GameObject go, string method, params object[] args)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                Call(mb, method, (object[])args.Clone());
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            if (body == null)
                return;
            var routine = new Routine { Owner = owner, Body = body };
            routines.Add(routine);
            Advance(routine);
        }

        static void Advance(Routine r)
        {
            bool more;
            try { more = r.Body.MoveNext(); }
            catch (Exception e)
            {
                Report("coroutine of " + r.Owner.GetType().Name, e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.Operation = r.Body.Current as AsyncOperation;
            // WaitForSeconds becomes whole frames, rounded up and at least one: 0.5 s gives 15
            // frames and 0.01 s gives 1. Unity instead waits on its game clock.
            r.ResumeFrame = Frame + (r.Body.Current is WaitForSeconds wait
                ? Math.Max(1, (int)Math.Ceiling(wait.seconds * FramesPerSecond - 1e-4)) : 1);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new Invocation { Owner = owner, Method = method, Next = Now + time, Rate = rate });

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.Owner == owner && i.Method == method);

        // ---------- 2D physics and the mouse ----------

        static List<Collider2D> Colliders() => Objects.Where(o => !o.destroyed && o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        /// <summary>
        /// Boxes are axis-aligned and centred on the transform's position, with the collider's
        /// size. Rotation and scale are ignored, and because the test is strict, boxes whose edges
        /// only touch do not overlap.
        /// </summary>
        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            return Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2;
        }

        /// <summary>OnTriggerEnter2D / OnTriggerExit2D when two boxes start or stop overlapping.</summary>
        static void UpdateTriggers()
        {
            // Every pair of enabled colliders is tested once, in list order. Unlike Unity, neither
            // collider needs a Rigidbody2D or isTrigger for the trigger messages to be sent.
            var colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToArray())
            {
                SendMessage(a.gameObject, "OnTriggerEnter2D", b);
                SendMessage(b.gameObject, "OnTriggerEnter2D", a);
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed).ToArray())
            {
                SendMessage(a.gameObject, "OnTriggerExit2D", b);
                SendMessage(b.gameObject, "OnTriggerExit2D", a);
            }
            touching = now;
        }

        internal static Collider2D ColliderAt(Vector2 point, int layerMask) => Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 &&
            Math.Abs(point.x - c.transform.position.x) <= c.size.x / 2 && Math.Abs(point.y - c.transform.position.y) <= c.size.y / 2);

        /// <summary>Presses the mouse on the object, moves it by (dx, dy) over ten frames, and lets go.</summary>
        public static void Drag(GameObject go, float dx, float dy)
        {
            const int steps = 10;
            Input.mousePosition = go.transform.position;
            SendMessage(go, "OnMouseDown");
            for (int i = 0; i < steps; i++)
            {
                Input.mousePosition += new Vector3(dx / steps, dy / steps);
                SendMessage(go, "OnMouseDrag");
                Step();
            }
            SendMessage(go, "OnMouseUp");
            Step();
        }
    }
}
