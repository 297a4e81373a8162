// Stand-in for the Unity engine (UnityEngine): the host's frame loop, which the start (play/) and the
// tests drive. Load wakes the built scene; each Step is one frame of FrameTime simulated seconds
// (no sleeping): Start for newly enabled scripts, then Update, then the coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float FrameTime = 0.02f;

        internal static List<GameObject> Objects = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        static bool IsLoaded;
        public static bool HasQuit { get; private set; }

        static Dictionary<FieldInfo, object> initialValues;

        /// <summary>
        /// Does what Unity's domain reload does on entering play mode: every static field of these
        /// assemblies (this one included) goes back to the value it had before the first scene, so a
        /// new scene starts clean. Collections and arrays come back as fresh copies.
        /// </summary>
        public static void ReloadDomain(params Assembly[] assemblies)
        {
            if (initialValues == null)
            {
                // Static readonly fields are left out here and are never reset, whereas a real
                // domain reload sets every static field afresh.
                initialValues = assemblies.Append(typeof(Engine).Assembly).Distinct().SelectMany(a => a.GetTypes())
                    .Where(t => !t.ContainsGenericParameters)
                    .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .Where(f => !f.IsLiteral && !f.IsInitOnly && f.Name != nameof(initialValues))
                    .ToDictionary(f => f, f => f.GetValue(null));
            }
            foreach (KeyValuePair<FieldInfo, object> field in initialValues)
            {
                // Arrays come back as shallow copies of their first contents. Any other object
                // with a parameterless constructor, such as a list or dictionary, comes back as a
                // new empty one, so entries its initializer added are lost, unlike Unity, which
                // runs the initializer again.
                object value = field.Value;
                if (value is Array array)
                    value = array.Clone();
                else if (value != null && !(value is Delegate) && !value.GetType().IsValueType && value.GetType().GetConstructor(Type.EmptyTypes) != null)
                    value = Activator.CreateInstance(value.GetType());
                field.Key.SetValue(null, value);
            }
        }

        /// <summary>The scene is built: Awake, then OnEnable, for every active object in the order made.</summary>
        public static void Load()
        {
            IsLoaded = true;
            foreach (GameObject root in Objects.Where(o => o.transform.parent == null).ToList())
            {
                if (root.activeInHierarchy)
                    Activate(root);
            }
        }

        /// <summary>
        /// Each frame here runs only Start, Update and coroutines. Unity also calls FixedUpdate and
        /// LateUpdate, which this loop never sends, and it measures the frame time, where this loop
        /// always uses FrameTime.
        /// </summary>
        public static void Step()
        {
            Time.Advance(FrameTime);
            MonoBehaviour[] frame = behaviours.ToArray();
            foreach (MonoBehaviour behaviour in frame)
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    if (Send(behaviour, "Start") is IEnumerator routine)
                        behaviour.StartCoroutine(routine);
                }
            }
            foreach (MonoBehaviour behaviour in frame)
            {
                if (behaviour.live && behaviour.started)
                    Send(behaviour, "Update");
            }
            foreach (MonoBehaviour behaviour in frame)
            {
                if (behaviour.routines.Count > 0 && behaviour.gameObject.activeInHierarchy)
                    behaviour.ResumeRoutines();
            }
            keysDown.Clear();
        }

        /// <summary>Runs frames until that much unscaled time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !HasQuit; i++)
            {
                Step();
            }
        }

        /// <summary>The key counts as pressed during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, "OnApplicationQuit");
            }
            HasQuit = true;
        }

        internal static void OnAddComponent(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                behaviours.Add(behaviour);
                if (IsLoaded && component.gameObject.activeInHierarchy)
                    Wake(behaviour);
            }
        }

        internal static void OnInstantiated(GameObject root)
        {
            foreach (GameObject o in Tree(root))
            {
                behaviours.AddRange(o.components.OfType<MonoBehaviour>());
            }
            if (IsLoaded && root.activeInHierarchy)
                Activate(root);
        }

        internal static void OnActiveChanged(GameObject o, bool active)
        {
            if (!IsLoaded)
                return;
            if (active)
                Activate(o);
            else
                Deactivate(o);
        }

        internal static void OnEnabledChanged(Behaviour behaviour)
        {
            if (!IsLoaded || !behaviour.awake || !behaviour.gameObject.activeInHierarchy)
                return;
            if (behaviour.enabled && !behaviour.live)
            {
                behaviour.live = true;
                Send(behaviour, "OnEnable");
            }
            else if (!behaviour.enabled && behaviour.live)
            {
                behaviour.live = false;
                Send(behaviour, "OnDisable");
            }
        }

        static void Activate(GameObject o)
        {
            foreach (Behaviour behaviour in o.components.OfType<Behaviour>().ToList())
            {
                if (!o.activeInHierarchy)
                    return;
                Wake(behaviour);
            }
            foreach (Transform child in o.transform.children.ToList())
            {
                if (child.gameObject.activeInHierarchy)
                    Activate(child.gameObject);
            }
        }

        static void Wake(Behaviour behaviour)
        {
            if (!behaviour.awake)
            {
                behaviour.awake = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.live && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.live = true;
                Send(behaviour, "OnEnable");
            }
        }

        static void Deactivate(GameObject o)
        {
            foreach (Behaviour behaviour in o.components.OfType<Behaviour>())
            {
                if (behaviour is MonoBehaviour mono)
                    mono.StopAllCoroutines();
                if (behaviour.live)
                {
                    behaviour.live = false;
                    Send(behaviour, "OnDisable");
                }
            }
            foreach (Transform child in o.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
            }
        }

        static IEnumerable<GameObject> Tree(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject)));
        }

        /// <summary>Calls the script's message method if it has one; like Unity, an error is logged and play goes on.</summary>
        static object Send(Behaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }
}
