// A plain stand-in of the Unity engine, not the engine: only what src/ calls, and its own frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Only null gives false here. In Unity a destroyed object also tests as false.
        /// </summary>
        public static implicit operator bool(Object o) { return (object)o != null; }

        public static T FindObjectOfType<T>() where T : Object { return GameObject.Live().OfType<T>().FirstOrDefault(); }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal int scene = SceneManagement.SceneManager.active;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject()
        {
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Call(component, "Awake");
            return component;
        }

        /// <summary>
        /// Only sets the flag. Unity also calls OnEnable or OnDisable on the object's components.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        internal static List<Component> Live()
        {
            return all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
        }
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Includes components of inactive objects, unlike Unity's default, which skips them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() { return GameObject.all.Where(g => IsUnder(g.transform)).SelectMany(g => g.components).OfType<T>().ToArray(); }

        bool IsUnder(Transform t) { return t == transform || (t.parent && IsUnder(t.parent)); }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 forward { get { return new Vector3(0, 0, 1); } }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.Later(this, routine.Current is WaitForSeconds wait ? wait.seconds : 0, () => StartCoroutine(routine));
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Later(this, time, () => Engine.Call(this, methodName));
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force * Time.deltaTime; }
    }

    public enum ForceMode { Acceleration }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    }

    /// <summary>
    /// Fixed at 0.02 s, unlike Unity, where it changes from frame to frame.
    /// </summary>
    public static class Time { public static float deltaTime { get { return 0.02f; } } }

    public static class Mathf
    {
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only. Unity saves PlayerPrefs between runs.
        /// </summary>
        static Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        public static bool hasQuit { get; internal set; }
        /// <summary>
        /// Only sets a flag, which stops RunFrames. Unity ends the player.
        /// </summary>
        public static void Quit() { hasQuit = true; }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class AudioClip : Object { }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Engine
    {
        static double now;
        static List<(double at, Component owner, Action call)> pending = new List<(double, Component, Action)>();

        // Each frame: Start once on each new component of an active object, FixedUpdate, then what is due.
        public static void RunFrames(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Application.hasQuit; i++)
            {
                now += Time.deltaTime;
                foreach (Component component in GameObject.Live().Where(c => !c.started))
                {
                    component.started = true;
                    Call(component, "Start");
                }
                foreach (Component component in GameObject.Live())
                    Call(component, "FixedUpdate");
                foreach (var due in pending.Where(p => p.at <= now + 0.0001).ToList())
                {
                    pending.Remove(due);
                    if (GameObject.all.Contains(due.owner.gameObject))
                        due.call();
                }
            }
        }

        // A clean world: no objects, scene 0, empty PlayerPrefs, not quit.
        public static void Reset()
        {
            GameObject.all.Clear();
            pending.Clear();
            SceneManagement.SceneManager.active = 0;
            PlayerPrefs.DeleteAll();
            Application.hasQuit = false;
        }

        internal static void Later(Component owner, float seconds, Action call) { pending.Add((now + seconds, owner, call)); }

        internal static void Call(Component component, string method)
        {
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }

    public static class SceneManager
    {
        internal static int active;

        public static Scene GetActiveScene() { return new Scene { buildIndex = active }; }

        public static void LoadScene(int sceneBuildIndex)
        {
            // Removes the old scene's objects at once and creates none. Unity loads the new
            // scene's objects, and does so on a later frame.
            GameObject.all.RemoveAll(g => g.scene == active);
            active = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour { }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            List<Action> calls = new List<Action>();

            public void AddListener(Action call) { calls.Add(call); }
            public void RemoveAllListeners() { calls.Clear(); }
            public void Invoke() { foreach (Action call in calls.ToList()) call(); }
        }
    }
}

namespace TMPro { public class TextMeshProUGUI { } }
