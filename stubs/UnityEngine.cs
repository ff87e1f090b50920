// Stand-in for the Unity engine (UnityEngine): objects, components, Instantiate and Destroy, and the frame loop that Unity runs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();

        /// <summary>
        /// Casts to GameObject, so destroying a component throws here, where Unity removes it.
        /// Removal waits until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

        /// <summary>
        /// Clones the tree shallowly, remapping fields and Object arrays that point inside it.
        /// Other references, such as lists, stay shared with the original, where Unity copies
        /// serialized fields.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            foreach (var part in original.transform.Tree().Select(t => t.gameObject).ToList())
            {
                var copy = (GameObject)part.MemberwiseClone();
                copy.components = part.components.Select(c => map[c] = (Component)c.MemberwiseClone()).Cast<Component>().ToList();
                map[part] = copy;
                Engine.objects.Add(copy);
            }
            foreach (var copy in map.Values)
            {
                for (var type = copy.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(copy);
                        if (value is Object o && map.TryGetValue(o, out var mapped))
                        {
                            field.SetValue(copy, mapped);
                        }
                        else if (value is Object[] array)
                        {
                            var copied = (Object[])array.Clone();
                            for (int i = 0; i < copied.Length; i++)
                            {
                                if (copied[i] is Object e && map.TryGetValue(e, out var m))
                                {
                                    copied[i] = m;
                                }
                            }
                            field.SetValue(copy, copied);
                        }
                    }
                }
            }
            var root = (GameObject)map[original];
            root.name += "(Clone)";
            root.transform.parent = null;
            root.transform.position = position;
            root.transform.rotation = rotation;
            return root;
        }
    }

    public class GameObject : Object
    {
        public int layer;
        bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Sends no OnEnable or OnDisable, which Unity does.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Frame here; Unity calls it during AddComponent on an active
            // object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => transform.Tree().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localEulerAngles;
        Transform up;

        public Transform parent
        {
            get => up;
            set
            {
                var kept = position;
                up = value;
                position = kept;
            }
        }

        public Vector3 position
        {
            // Adds the parent's position only, ignoring its rotation and scale, which Unity
            // applies.
            get => up == null ? localPosition : up.position + localPosition;
            set => localPosition = up == null ? value : value - up.position;
        }

        public Transform root => up == null ? this : up.root;

        IEnumerable<Transform> children => Engine.objects.Select(o => o.transform).Where(t => t.up == this);

        public Transform GetChild(int index) => children.ElementAt(index);

        internal IEnumerable<Transform> Tree() => children.SelectMany(t => t.Tree()).Prepend(this);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time, repeat = repeatRate });
        }

        public bool IsInvoking(string methodName) => Engine.timers.Any(t => t.owner == this && t.method == methodName);

        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);

        /// <summary>
        /// Returns no Coroutine, unlike Unity. WaitForSecondsRealtime waits in game time, and any
        /// other yield resumes next frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class Coroutine
    {
    }

    public class WaitForSecondsRealtime
    {
        public float seconds;

        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static List<string> heard = new List<string>();
        public static double time;
        public static bool quit;
        internal static int? scene;
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static List<Timer> timers = new List<Timer>();

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due;
            public float repeat;
        }

        /// <summary>
        /// Runs one FixedUpdate, one physics step and one OnGUI call per frame, with no LateUpdate.
        /// Unity runs FixedUpdate at a fixed rate and OnGUI once per GUI event.
        /// </summary>
        public static void Frame()
        {
            if (scene is int index)
            {
                doomed.AddRange(objects);
                Sweep();
                timers.Clear();
                scene = null;
                SceneManagement.SceneManager.scenes[index]();
                heard.Add("scene " + index + " loaded");
            }
            time += Time.deltaTime;
            for (List<Behaviour> due; (due = Live<Behaviour>().Where(b => !b.awoken || b.enabled && !b.started).ToList()).Count > 0;)
            {
                foreach (var b in due)
                {
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    else if (b.enabled)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                }
            }
            Broadcast("FixedUpdate");
            Physics.Step();
            Broadcast("Update");
            foreach (var timer in timers.Where(t => t.due <= time + 1e-6).ToList())
            {
                timers.Remove(timer);
                if (!timer.owner)
                {
                    continue;
                }
                if (timer.routine != null)
                {
                    Step(timer.owner, timer.routine);
                    continue;
                }
                if (timer.repeat > 0)
                {
                    timer.due += timer.repeat;
                    timers.Add(timer);
                }
                Send(timer.owner, timer.method);
            }
            GUI.controls.Clear();
            Broadcast("OnGUI");
            Input.touches = new Touch[0];
            Input.tap = null;
            Input.typed = "";
            Sweep();
        }

        static void Sweep()
        {
            foreach (var gone in doomed.SelectMany(o => o.transform.Tree()).Select(t => t.gameObject).ToList())
            {
                objects.Remove(gone);
                gone.destroyed = true;
                gone.components.ForEach(c => c.destroyed = true);
            }
            doomed.Clear();
        }

        internal static IEnumerable<T> Live<T>() => objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>().ToList());

        internal static void Send(object target, string message, params object[] args)
        {
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                timers.Add(new Timer { owner = owner, routine = routine, due = time + (routine.Current is WaitForSecondsRealtime wait ? wait.seconds : Time.deltaTime / 2) });
            }
        }

        static void Broadcast(string message)
        {
            foreach (var b in Live<Behaviour>().Where(b => b.enabled))
            {
                Send(b, message);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static System.Action[] scenes;

        public static void LoadScene(int sceneBuildIndex) => Engine.scene = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
}
