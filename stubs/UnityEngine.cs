// Stand-in for the Unity engine, which is not on these machines: only the members that the scripts
// call, kept in memory, and a plain frame loop (Engine) that calls their messages as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>The first component of type T on an active object.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.ActiveComponents().OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Turning an object on sends OnEnable to its behaviours.</summary>
        public void SetActive(bool value)
        {
            // Switching an object off sends no OnDisable here, unlike Unity, and Awake is never
            // sent, which Unity sends first.
            bool enabling = value && !activeSelf;
            activeSelf = value;
            if (enabling)
            {
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                    Engine.Call(behaviour, "OnEnable");
            }
        }

        /// <summary>Calls the method of that name, private or public, on each behaviour that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A behaviour without the method is skipped silently here, while Unity's SendMessage
            // by default logs an error when no component receives it.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>This object's components of type T, then those of its children, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            // Inactive children are included here, while Unity's GetComponentsInChildren<T>()
            // leaves them out by default.
            List<T> found = gameObject.components.OfType<T>().ToList();
            foreach (Transform child in transform.children)
                found.AddRange(child.GetComponentsInChildren<T>());
            return found.ToArray();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the routine up to its first yield now; Engine.Step resumes it when due.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.time + time));
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Only sets isPlaying and logs, and no clip is played or advanced, unlike Unity.
            isPlaying = true;
            Debug.Log("Animation.Play " + gameObject.name);
        }

        public AnimationState this[string clip]
        {
            get
            {
                // A clip name not yet seen gets a new state with speed 1 here, whereas Unity's
                // indexer gives null for a clip the Animation lacks.
                if (!states.ContainsKey(clip))
                    states[clip] = new AnimationState();
                return states[clip];
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2})", x, y, z);
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        /// <summary>Every line logged since the last Engine.Reset, for the host and the tests.</summary>
        public static readonly List<string> Logs = new List<string>();

        public static void Log(object message)
        {
            Logs.Add(message.ToString());
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>The scene that is playing; the host sets it.</summary>
        public static string loadedLevelName = "";

        public static void LoadLevel(string name)
        {
            // Only logs, and the current scene stays, while Unity would replace it.
            Debug.Log("Application.LoadLevel " + name);
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory for the life of the process only, unlike Unity, which keeps PlayerPrefs
        /// between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    /// <summary>The engine loop that the host drives, one frame a Step.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        internal static float time;
        static int frame;

        /// <summary>
        /// One frame of that many seconds (scaled by Time.timeScale): Start once and Update on the
        /// behaviours of active objects, then the coroutines that are due, then the due Invoke calls.
        /// </summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> live = ActiveComponents().OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in live)
                Call(behaviour, "Update");
            foreach (var due in routines.Where(r => r.frame < frame && r.wake <= time).ToList())
            {
                routines.Remove(due);
                Resume(due.owner, due.routine);
            }
            foreach (var due in invokes.Where(i => i.time <= time).ToList())
            {
                invokes.Remove(due);
                Call(due.owner, due.method);
            }
        }

        /// <summary>Empties the world, the log and the clock.</summary>
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            Debug.Logs.Clear();
            time = 0;
            frame = 0;
            Time.timeScale = 1;
        }

        internal static IEnumerable<Component> ActiveComponents()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext())
                return;
            // yield return null waits for the next frame; WaitForSeconds for that much game time.
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            routines.Add((owner, routine, time + (wait == null ? 0 : wait.seconds), frame));
        }

        internal static void Call(object target, string method, object arg = null)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
                info.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { arg });
        }
    }
}
