// A plain stand-in for the Unity engine, not the engine: only the members that src/ calls, and
// the engine's own part that runs them (Engine.Frame). It draws nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

namespace UnityEngine
{
    public class GameObject
    {
        public static List<GameObject> All = new();
        public string name;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            All.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<MonoBehaviour> Scripts => components.OfType<MonoBehaviour>();

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Returns whether any script had the method, where Unity's SendMessage returns nothing and
        /// logs an error when no receiver is found.
        /// </summary>
        public bool SendMessage(string methodName)
        {
            var receivers = Scripts.Where(s => s.Method(methodName) != null).ToList();
            receivers.ForEach(s => s.Call(methodName));
            return receivers.Count > 0;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        Dictionary<IEnumerator, double> routines = new();

        /// <summary>
        /// Returns nothing here, while Unity's StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Advance(routine);

        void Advance(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines[routine] = Engine.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            }
            else
            {
                routines.Remove(routine);
            }
        }

        internal void StepCoroutines()
        {
            foreach (var routine in routines.Where(r => r.Value < Engine.time).Select(r => r.Key).ToList())
            {
                Advance(routine);
            }
        }

        internal MethodInfo Method(string name) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        internal void Call(string name) => Method(name)?.Invoke(this, null);
    }

    public static class Engine
    {
        internal static double time;

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            foreach (var video in GameObject.All.Select(o => o.GetComponent<VideoPlayer>()).Where(v => v != null))
            {
                video.time = video.gameObject.activeInHierarchy ? video.time + deltaTime : 0;
            }
            var running = GameObject.All.Where(o => o.activeInHierarchy).SelectMany(o => o.Scripts).ToList();
            foreach (var script in running.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            running.ForEach(s => s.Call("Update"));
            running.ForEach(s => s.StepCoroutines());
            Input.KeysDown.Clear();
            SceneManager.Build();
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode
    {
        Space,
        Escape
    }

    public static class Input
    {
        public static HashSet<KeyCode> KeysDown = new();

        public static bool GetKeyDown(KeyCode key) => KeysDown.Contains(key);
    }

    public static class Random
    {
        static System.Random random = new();

        public static int Range(int min, int max) => Math.Min(min, max) + random.Next(Math.Abs(max - min));
    }

    public static class Application
    {
        public static bool Quitting;

        /// <summary>
        /// Only sets a flag that Program's loop reads, while Unity closes the player and ignores
        /// the call in the editor.
        /// </summary>
        public static void Quit() => Quitting = true;
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Prints the object's name instead of playing a clip.
        /// </summary>
        public void Play() => Console.WriteLine("sound: " + gameObject.name);

        /// <summary>
        /// Empty here, while Unity's Stop halts playback.
        /// </summary>
        public void Stop()
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> Scenes = new();
        public static string Loaded;
        static string next;

        public static void LoadScene(string sceneName) => next = sceneName;

        internal static void Build()
        {
            if (next == null)
            {
                return;
            }
            GameObject.All.Clear();
            Loaded = next;
            next = null;
            Scenes[Loaded]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float minValue;
        public float maxValue = 1;
        float current;

        public float value
        {
            get => current;
            set => current = Math.Clamp(value, minValue, maxValue);
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Component
    {
        public double time;
    }
}
