// Stand-in for the Unity engine's player loop, scene loading and contacts; it is also the face the host
// program uses to build scenes, feed input and read what the GUI drew. It draws nothing and has no physics
// beyond telling which colliders started to overlap on the ground plane.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Object> doomed = new List<Object>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int serials;
        internal static string pendingLevel;
        internal static bool quitRequested;
        internal static string click;
        internal static string typed;

        // Builders of the scenes by name, as the host registers them.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<Exception> Errors = new List<Exception>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static Action<string> Print = Console.WriteLine;
        public static event Action<string> LevelLoaded;
        public static string PrefsPath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
        public static bool HasQuit { get; private set; }
        public static List<GUIDrawn> Drawn { get; private set; } = new List<GUIDrawn>();

        public static void Reset()
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            doomed.Clear();
            touching.Clear();
            Errors.Clear();
            OpenedUrls.Clear();
            pendingLevel = click = typed = null;
            quitRequested = HasQuit = false;
            Drawn = new List<GUIDrawn>();
            Time.Reset();
            Input.Reset();
            GUI.color = Color.white;
            GUI.depth = 0;
            TouchScreenKeyboard.current = null;
            Application.loadedLevelName = "";
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void LoadLevel(string name)
        {
            pendingLevel = name;
            LoadPending();
        }

        // Input from the host, taken at the start of the next frame.
        public static void PressKey(string name) => Input.nextKeys.Add(name.ToLowerInvariant());
        public static void TapAxis(string name, float value) => Input.nextAxes[name] = value;
        public static void HoldAxis(string name, float value) => Input.heldAxes[name] = value;
        public static void Touch(params Vector2[] fingers) =>
            Input.nextTouches.AddRange(fingers.Select((p, i) => new Touch { position = p, fingerId = i }));
        public static void Click(string buttonText) => click = buttonText;

        public static void Type(string text)
        {
            typed = text;
            if (TouchScreenKeyboard.current != null) TouchScreenKeyboard.current.text = text;
        }

        // Prefabs are assets: they stay out of the scene until Instantiate copies them in.
        public static void MakePrefab(GameObject root)
        {
            root.inScene = false;
            objects.Remove(root);
            foreach (var c in root.components)
            {
                if (c is MonoBehaviour b) behaviours.Remove(b);
                if (c is Collider col) colliders.Remove(col);
            }
            foreach (var child in root.transform.children) MakePrefab(child.gameObject);
        }

        internal static void Register(GameObject o)
        {
            o.inScene = true;
            objects.Add(o);
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour b) behaviours.Add(b);
            if (c is Collider col)
            {
                col.serial = ++serials;
                colliders.Add(col);
            }
        }

        // What the engine's serializer gives a script: styles, strings and arrays are never null.
        internal static void FillSerializedDefaults(Component c)
        {
            // Public fields of other serializable classes stay null here, while Unity's serializer
            // also fills such a field with a new instance of that class.
            if (!(c is MonoBehaviour)) return;
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
                else if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
        }

        // One frame as the engine runs it.
        public static void Step(float step)
        {
            Time.Advance(step);
            Input.BeginFrame();
            // Awake and OnEnable are never called here; Unity calls Awake when an object is
            // created or loaded, before any Start.
            for (var started = true; started;)
            {
                started = false;
                foreach (var b in behaviours.ToArray())
                    if (!b.started && b.enabled && !b.destroyed && b.go.activeInHierarchy)
                    {
                        b.started = started = true;
                        Call(b, "Start", null, false);
                    }
            }
            // No FixedUpdate or LateUpdate is called here, unlike Unity.
            foreach (var b in behaviours.ToArray()) if (Live(b)) Call(b, "Update", null, false);
            // Contacts are checked once a frame, after every Update, and neither side needs a
            // Rigidbody; Unity runs physics on its own fixed step and sends trigger and collision
            // messages only when one of the two objects has a Rigidbody.
            Contacts();
            GUI.frame = new List<GUIDrawn>();
            // OnGUI runs once a frame here; Unity calls it for each GUI event, often several times
            // a frame.
            foreach (var b in behaviours.ToArray()) if (Live(b)) Call(b, "OnGUI", null, false);
            Drawn = GUI.frame;
            click = null;
            EndFrame();
        }

        static bool Live(MonoBehaviour b) => b.started && b.enabled && !b.destroyed && b.go.activeInHierarchy;

        static void EndFrame()
        {
            while (doomed.Count > 0)
            {
                var o = doomed[0];
                doomed.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingLevel != null) LoadPending();
            if (quitRequested && !HasQuit)
            {
                foreach (var b in behaviours.ToArray()) Call(b, "OnApplicationQuit", null, false);
                HasQuit = true;
            }
        }

        static void LoadPending()
        {
            var name = pendingLevel;
            pendingLevel = null;
            if (!Scenes.TryGetValue(name, out var build))
            {
                Print($"Level '{name}' couldn't be loaded");
                return;
            }
            foreach (var o in objects.ToArray())
                if (o.transform.parent == null && !o.kept) DestroyNow(o);
            Application.loadedLevelName = name;
            build();
            LevelLoaded?.Invoke(name);
        }

        internal static void Keep(Object target)
        {
            var o = target as GameObject ?? ((Component)target).gameObject;
            while (o.transform.parent != null) o = o.transform.parent.gameObject;
            o.kept = true;
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !doomed.Contains(obj)) doomed.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is GameObject o)
            {
                foreach (var child in o.transform.children.ToArray()) DestroyNow(child.gameObject);
                o.transform.parent?.children.Remove(o.transform);
                objects.Remove(o);
                foreach (var c in o.components) Unregister(c);
            }
            else if (obj is Component c)
            {
                c.go.components.Remove(c);
                Unregister(c);
            }
        }

        static void Unregister(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b) behaviours.Remove(b);
            if (c is Collider col) colliders.Remove(col);
        }

        internal static Object[] FindObjectsOfType(Type type)
        {
            var found = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }

        // A copy of the object with its children and components; references inside the copied tree point into
        // the copy, all others stay.
        internal static Object Instantiate(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is Component comp)
            {
                var copyOfOwner = (GameObject)Instantiate(comp.gameObject);
                return copyOfOwner.components[comp.gameObject.components.IndexOf(comp)];
            }
            if (!(original is GameObject source)) return original.ShallowCopy();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = CopyTree(source, null, map);
            root.name = source.name + "(Clone)";
            root.transform.position = source.transform.position;
            root.transform.rotation = source.transform.rotation;
            foreach (var copy in map.Values.OfType<MonoBehaviour>())
                for (var t = copy.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(copy) is Object value && map.TryGetValue(value, out var inCopy)) f.SetValue(copy, inCopy);
            foreach (var copy in map.Values)
                if (copy is GameObject g) Register(g);
                else Register((Component)copy);
            return root;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { layer = source.layer, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Skip(1))
            {
                var cc = (Component)c.ShallowCopy();
                cc.go = copy;
                if (cc is MonoBehaviour b) b.started = false;
                cc.OnCopied();
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        // SendMessage: every script of an active object that has a method of that name, of any access.
        internal static void Send(GameObject target, string methodName, object value, bool withValue)
        {
            // A method that no script has is skipped without a word here; Unity's SendMessage logs
            // an error in that case unless told that no receiver is required.
            if (!target.activeInHierarchy) return;
            foreach (var c in target.components.ToArray())
                if (c is MonoBehaviour b) Call(b, methodName, value, withValue);
        }

        static void Call(MonoBehaviour b, string name, object value, bool withValue)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = method;
            }
            if (method == null) return;
            try
            {
                // A method that returns IEnumerator is invoked, but its enumerator is dropped, so
                // its body never runs; Unity runs such a Start or message method as a coroutine.
                method.Invoke(b, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Print($"Exception in {b.GetType().Name}.{name}: {e.InnerException}");
            }
        }

        // A footprint on the ground plane: a rectangle (centre, half extents along two axes) or a circle.
        struct Footprint
        {
            public Collider Collider;
            public float X, Z, Radius, MinX, MaxX;
            public Vector2 U, V;
            public float HalfU, HalfV;
        }

        static Footprint Place(Collider c)
        {
            var t = c.transform;
            var f = new Footprint { Collider = c };
            var scale = t.lossyScale;
            if (c is SphereCollider s)
            {
                var p = t.TransformPoint(s.center);
                f.X = p.x;
                f.Z = p.z;
                f.Radius = s.radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
                f.MinX = f.X - f.Radius;
                f.MaxX = f.X + f.Radius;
                return f;
            }
            var box = (BoxCollider)c;
            var centre = t.TransformPoint(box.center);
            f.X = centre.x;
            f.Z = centre.z;
            var u = t.rotation * Vector3.right;
            var v = t.rotation * Vector3.forward;
            f.U = Flat(u, new Vector2(1, 0));
            f.V = Flat(v, new Vector2(-f.U.y, f.U.x));
            f.HalfU = Math.Abs(box.size.x * scale.x) * 0.5f;
            f.HalfV = Math.Abs(box.size.z * scale.z) * 0.5f;
            var reach = Math.Abs(f.U.x) * f.HalfU + Math.Abs(f.V.x) * f.HalfV;
            f.MinX = f.X - reach;
            f.MaxX = f.X + reach;
            return f;
        }

        static Vector2 Flat(Vector3 axis, Vector2 fallback)
        {
            var flat = new Vector2(axis.x, axis.z);
            if (flat.magnitude < 1e-4f) return fallback;
            flat.Normalize();
            return flat;
        }

        static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

        static bool Overlap(Footprint a, Footprint b)
        {
            if (a.Radius > 0 && b.Radius > 0)
                return new Vector2(a.X - b.X, a.Z - b.Z).magnitude < a.Radius + b.Radius;
            if (a.Radius > 0) return CircleInBox(a, b);
            if (b.Radius > 0) return CircleInBox(b, a);
            var d = new Vector2(b.X - a.X, b.Z - a.Z);
            foreach (var axis in new[] { a.U, a.V, b.U, b.V })
            {
                var reach = Math.Abs(Dot(a.U, axis)) * a.HalfU + Math.Abs(Dot(a.V, axis)) * a.HalfV
                          + Math.Abs(Dot(b.U, axis)) * b.HalfU + Math.Abs(Dot(b.V, axis)) * b.HalfV;
                if (Math.Abs(Dot(d, axis)) >= reach) return false;
            }
            return true;
        }

        static bool CircleInBox(Footprint circle, Footprint box)
        {
            var d = new Vector2(circle.X - box.X, circle.Z - box.Z);
            var du = Mathf.Clamp(Dot(d, box.U), -box.HalfU, box.HalfU);
            var dv = Mathf.Clamp(Dot(d, box.V), -box.HalfV, box.HalfV);
            return (d - box.U * du - box.V * dv).magnitude < circle.Radius;
        }

        // Colliders that overlap now and did not the frame before: triggers get OnTriggerEnter, others
        // OnCollisionEnter, on the scripts of both objects.
        static void Contacts()
        {
            // Mesh colliders are left out, so here they never touch anything, unlike in Unity;
            // height is ignored as well, so two objects at different y still touch when their
            // footprints overlap.
            var placed = colliders.Where(c => c.enabled && c.go.activeInHierarchy && !(c is MeshCollider))
                .Select(Place).OrderBy(f => f.MinX).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            var fresh = new List<(Collider, Collider)>();
            for (var i = 0; i < placed.Length; i++)
                for (var j = i + 1; j < placed.Length && placed[j].MinX < placed[i].MaxX; j++)
                {
                    var a = placed[i].Collider;
                    var b = placed[j].Collider;
                    if (a.go == b.go || !Overlap(placed[i], placed[j])) continue;
                    var pair = a.serial < b.serial ? (a, b) : (b, a);
                    now.Add(pair);
                    if (!touching.Contains(pair)) fresh.Add(pair);
                }
            touching = now;
            // Only the Enter messages are sent here; no Stay or Exit message for triggers or
            // collisions is sent, unlike Unity.
            foreach (var (a, b) in fresh)
            {
                if (a.destroyed || b.destroyed) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a.go, "OnTriggerEnter", b, true);
                    Send(b.go, "OnTriggerEnter", a, true);
                }
                else
                {
                    Send(a.go, "OnCollisionEnter", new Collision(b), true);
                    Send(b.go, "OnCollisionEnter", new Collision(a), true);
                }
            }
        }
    }
}
