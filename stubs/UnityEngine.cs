// Stand-in for the Unity engine, which can't run here: only the members that the game's scripts call,
// plus a frame loop (Engine.RunFrames) and an input setter (Input.SetAxis) for the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public static implicit operator bool(Object obj) => obj != null;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new();
        internal readonly List<Component> components = new();
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public static GameObject Find(string name) => all.FirstOrDefault(o => o.activeSelf && o.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;

        public void SendMessage(string methodName, object value)
        {
            // A message that no component defines is skipped silently here, whereas Unity's
            // SendMessage by default logs an error when it finds no receiver.
            foreach (var component in components.ToList())
                Engine.Send(component, methodName, value);
        }
    }

    /// <summary>The engine's side of the host's part: Unity's messages, frames and coroutines.</summary>
    public static class Engine
    {
        static List<(IEnumerator routine, float wakeAt)> routines = new();

        internal static void Send(object target, string methodName, params object[] args) =>
            target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, args);

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        internal static void Unload()
        {
            GameObject.all.Clear();
            routines.Clear();
        }

        public static void RunFrames(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                var live = GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components)
                    .OfType<Behaviour>().Where(b => b.enabled).ToList();
                foreach (var behaviour in live.Where(b => !b.started))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                live.ForEach(b => Send(b, "Update"));
                foreach (var due in routines.Where(r => r.wakeAt <= Time.time).ToList())
                {
                    routines.Remove(due);
                    Resume(due.routine);
                }
                live.ForEach(b => Send(b, "LateUpdate"));
                Time.time += Time.deltaTime;
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    /// <summary>A rotation kept as its Euler angles in degrees; there is no rotation arithmetic to need more.</summary>
    public struct Quaternion
    {
        Vector3 angles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { angles = new Vector3(x, y, z) };
        public Vector3 eulerAngles => new Vector3(Mathf.Repeat(angles.x, 360), Mathf.Repeat(angles.y, 360), Mathf.Repeat(angles.z, 360));

        // Unity turns a vector round z, then x, then y.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float Sin(float degrees) => MathF.Sin(degrees * MathF.PI / 180);
            float Cos(float degrees) => MathF.Cos(degrees * MathF.PI / 180);
            Vector3 a = q.angles;
            v = new Vector3(v.x * Cos(a.z) - v.y * Sin(a.z), v.x * Sin(a.z) + v.y * Cos(a.z), v.z);
            v = new Vector3(v.x, v.y * Cos(a.x) - v.z * Sin(a.x), v.y * Sin(a.x) + v.z * Cos(a.x));
            return new Vector3(v.x * Cos(a.y) + v.z * Sin(a.y), v.y, v.z * Cos(a.y) - v.x * Sin(a.y));
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;

        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360);
            return a + (delta > 180 ? delta - 360 : delta) * Clamp(t, 0, 1);
        }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new();
        /// <summary>
        /// An axis that was never set gives 0 here, and a set value stays until it is changed;
        /// Unity throws for an axis that is not set up and reports mouse axes per frame.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting here; Unity also ends the player, though not in the editor.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.GetValueOrDefault(name);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Sets isPlaying even when the source is disabled; Unity refuses to play a disabled
        /// AudioSource.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new();
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight to its destination: there is no navigation mesh here.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120, stoppingDistance;
        public bool autoBraking = true, pathPending;
        public Vector3 destination;
        public float remainingDistance => Vector3.Distance(transform.position, destination);
        public bool SetDestination(Vector3 target) { destination = target; return true; }

        void Update()
        {
            float left = remainingDistance;
            if (left > stoppingDistance)
                transform.position += (destination - transform.position) * (MathF.Min(speed * Time.deltaTime, left - stoppingDistance) / left);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string loaded;

        public static void LoadScene(string sceneName)
        {
            // Clears every object and coroutine at once and builds nothing; Unity finishes a
            // non-additive load in the next frame and creates the scene's saved objects.
            Engine.Unload();
            loaded = sceneName;
        }

        /// <summary>
        /// The index is ignored and the last loaded name is returned; Unity throws for an index
        /// outside the loaded scenes.
        /// </summary>
        public static Scene GetSceneAt(int index) => new Scene { name = loaded };
    }
}
