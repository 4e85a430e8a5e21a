// Stand-in for the Unity engine: its objects, components and frame loop, not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop that the engine runs: one FixedUpdate, one physics step and one Update a frame.
    /// </summary>
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        public static Action<string> buildScene;
        public static List<GameObject> objects = new List<GameObject>();
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool quit;
        internal static int frame;
        internal static string scene, nextScene;
        internal static HashSet<Object> destroyed = new HashSet<Object>();

        /// <summary>
        /// Each call runs exactly one FixedUpdate and one physics step. Unity runs as many fixed
        /// steps per frame as the elapsed time needs, which can be none or several.
        /// </summary>
        public static void Frame()
        {
            frame++;
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Live<MonoBehaviour>()) Send(b, "FixedUpdate");
            foreach (var r in Live<Rigidbody2D>()) r.Step();
            foreach (var b in Live<MonoBehaviour>()) Send(b, "Update");
            foreach (var b in Live<MonoBehaviour>()) b.Resume();
            EndOfFrame();
        }

        /// <summary>
        /// Only the first object's behaviours get OnCollisionEnter2D here, whereas Unity sends it
        /// to both objects in the contact.
        /// </summary>
        public static void Collide(GameObject a, GameObject b)
        {
            foreach (var m in a.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnCollisionEnter2D", new Collision2D { gameObject = b });
        }

        /// <summary>
        /// Destroys what was marked, then loads the scene that was asked for, if any.
        /// </summary>
        public static void EndOfFrame()
        {
            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            if (nextScene == null) return;
            scene = nextScene;
            nextScene = null;
            objects.Clear();
            Out.WriteLine("scene " + scene);
            buildScene(scene);
        }

        static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static object Send(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
    }

    public class Object
    {
        public string name;

        public static void Destroy(Object obj) => Engine.destroyed.Add(obj);
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here. Unity throws when a tag is set that is not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        List<(IEnumerator routine, int frame)> waiting = new List<(IEnumerator, int)>();

        /// <summary>
        /// Runs the named IEnumerator method up to its first yield, then resumes it each frame it is due.
        /// </summary>
        public void StartCoroutine(string methodName) =>
            Step((IEnumerator)Engine.Send(this, methodName));

        void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((routine, Engine.frame + (routine.Current is WaitForSeconds w ? (int)Math.Round(w.seconds / Time.deltaTime) : 1)));
        }

        internal void Resume()
        {
            foreach (var w in waiting.Where(w => w.frame <= Engine.frame).ToList())
            {
                waiting.Remove(w);
                Step(w.routine);
            }
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type) => this.type = type;
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public enum KeyCode { Escape, Space, LeftArrow, RightArrow }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// This is fixed at 0.02 here. In Unity it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}
