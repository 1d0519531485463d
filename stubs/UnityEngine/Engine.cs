// Stand-in for the Unity engine, not Unity's code: the host's handle on it. It steps frames, holds
// and releases keys, clicks, loads the scenes that the host builds, sends messages by name, runs
// Invoke timers, moves bodies and reports box overlaps. It renders nothing and blocks nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame is exactly one 0.02 s step with one FixedUpdate. In Unity, frame length
        /// varies and FixedUpdate may run zero or several times in a frame.
        /// </summary>
        internal const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
        internal static List<string> drawing = new List<string>();
        internal static string loading, clicked;
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();
        static long frame;

        /// <summary>The builders of the scenes that LoadScene loads by name.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene { get; private set; }
        /// <summary>The labels of the buttons drawn in the last frame.</summary>
        public static List<string> Buttons { get; private set; } = new List<string>();
        public static bool Quitted { get; internal set; }
        internal static double Now => frame * (double)FrameTime;
        /// <summary>The active objects of the scene, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy);

        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            held.Clear();
            pressed.Clear();
            timers.Clear();
            touching.Clear();
            Buttons = new List<string>();
            loading = clicked = Scene = null;
            Quitted = false;
            frame = 0;
        }

        /// <summary>An object outside the scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public static void Hold(string key)
        {
            if (held.Add(key)) pressed.Add(key);
        }

        public static void Release(string key) => held.Remove(key);

        /// <summary>Clicks the button with that label if one was drawn, else the active object of that name.</summary>
        public static bool Click(string name)
        {
            if (Buttons.Contains(name))
            {
                clicked = name;
                return true;
            }
            GameObject target = GameObject.Find(name);
            // Any active object with that name gets OnMouseDown here, even with no collider. Unity
            // sends it only to a collider under the mouse.
            target?.SendMessage("OnMouseDown");
            return target != null;
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                if (loading != null) Load();
                // Only Start is called on new behaviours; Awake and OnEnable are never sent,
                // unlike in Unity.
                for (List<MonoBehaviour> fresh; (fresh = Behaviours(false)).Count > 0;)
                {
                    foreach (MonoBehaviour behaviour in fresh)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start");
                    }
                }
                Broadcast("FixedUpdate");
                // Bodies only translate. Unlike Unity's physics, nothing pushes overlapping solid
                // boxes apart.
                Move();
                Contacts();
                Broadcast("Update");
                drawing = new List<string>();
                Broadcast("OnGUI");
                Buttons = drawing;
                clicked = null;
                RunTimers();
                foreach (GameObject o in doomed) Kill(o);
                doomed.Clear();
                objects.RemoveAll(o => o.destroyed);
                pressed.Clear();
                frame++;
            }
        }

        static void Load()
        {
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) Kill(o);
            objects.RemoveAll(o => o.destroyed);
            Scene = loading;
            loading = null;
            Scenes[Scene]();
        }

        static void Kill(GameObject o)
        {
            o.destroyed = true;
            o.transform.parent = null;
            timers.RemoveAll(t => t.target.gameObject == o);
            foreach (Transform child in o.transform.children.ToList()) Kill(child.gameObject);
        }

        static List<MonoBehaviour> Behaviours(bool started)
        {
            return Live<MonoBehaviour>().Where(b => b.enabled && b.started == started).ToList();
        }

        static IEnumerable<T> Live<T>() => Objects.SelectMany(o => o.components).OfType<T>();

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours(true))
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Call(behaviour, message);
            }
        }

        internal static void Send(GameObject target, string message, object argument = null)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.enabled && behaviour.started && target.activeInHierarchy) Call(behaviour, message, argument);
            }
        }

        /// <summary>Calls the method of that name, private ones too; an error is printed and the frame goes on.</summary>
        static void Call(MonoBehaviour behaviour, string message, object argument = null)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static GameObject Copy(GameObject original, Vector3 position)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, copies);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, copies);
            }
            copy.transform.position = position;
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            copy.transform.parent = parent;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                Component made = (Component)Activator.CreateInstance(component.GetType());
                made.gameObject = copy;
                copy.components.Add(made);
                copies[component] = made;
            }
            foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform, copies);
            return copy;
        }

        /// <summary>Copies the field values; a reference into the original points at its copy.</summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                // Private fields are copied too, and a list or array is shared with the original.
                // Unity's Instantiate copies only serialized fields and gives the copy its own
                // lists.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    object value = field.GetValue(from);
                    field.SetValue(to, value is Object o && copies.TryGetValue(o, out Object copy) ? copy : value);
                }
            }
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay, float rate)
        {
            timers.Add(new Timer { target = target, method = method, due = Now + delay, rate = rate });
        }

        static void RunTimers()
        {
            foreach (Timer timer in timers.Where(t => t.due <= Now + 1e-6).OrderBy(t => t.due).ToList())
            {
                if (timer.rate >= 0) timer.due += timer.rate;
                else timers.Remove(timer);
                Call(timer.target, timer.method);
            }
        }

        /// <summary>Each body moves by its velocity, unless frozen, and is slowed by its drag; mass is 1.</summary>
        static void Move()
        {
            foreach (Rigidbody2D body in Live<Rigidbody2D>().ToList())
            {
                if (body.constraints != RigidbodyConstraints2D.FreezeAll) body.transform.Translate(body.velocity * FrameTime);
                body.velocity = body.velocity * (1 / (1 + body.drag * FrameTime));
            }
        }

        /// <summary>Sends the enter messages once for each pair of boxes that begin to overlap.</summary>
        static void Contacts()
        {
            // Only Enter messages are sent, never the Stay or Exit messages that Unity also sends.
            List<BoxCollider2D> boxes = Live<BoxCollider2D>().Where(b => b.enabled).ToList();
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null || !Overlap(a, b)) continue;
                    (int, int) pair = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a.gameObject, "OnTriggerEnter2D", b);
                        Send(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
                        Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position, sa = a.transform.localScale, sb = b.transform.localScale;
            // Boxes are axis-aligned with no offset, and rotation is ignored, unlike in Unity.
            return Math.Abs(pa.x - pb.x) * 2 < a.size.x * Math.Abs(sa.x) + b.size.x * Math.Abs(sb.x)
                && Math.Abs(pa.y - pb.y) * 2 < a.size.y * Math.Abs(sa.y) + b.size.y * Math.Abs(sb.y);
        }

        class Timer
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float rate;
        }
    }
}
