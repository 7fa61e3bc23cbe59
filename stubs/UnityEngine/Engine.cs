// Stand-in for the Unity engine's player loop, Time and Input. Unity is not rebuilt: the start
// wires the scene, then calls Boot for Awake and Start and Frame for each 1/60 s frame, which runs
// Update, due Invokes, coroutines whose wait is over and LeanTween's tweens, in scaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        public static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Action>> scheduled = new List<KeyValuePair<float, Action>>();

        /// <summary>Coroutines, Invokes, delayed Destroys or tweens still to run.</summary>
        public static bool Pending => Coroutines.Count > 0 || scheduled.Count > 0 || LeanTween.tweens.Count > 0;

        /// <summary>A fresh launch: an empty scene, time at zero and running, no saved preferences.</summary>
        public static void Reset()
        {
            Roots.Clear();
            Coroutines.Clear();
            scheduled.Clear();
            LeanTween.tweens.Clear();
            PlayerPrefs.values.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.pressed = KeyCode.None;
        }

        public static void Boot()
        {
            List<MonoBehaviour> behaviours = Behaviours();
            behaviours.ForEach(behaviour => Call(behaviour, "Awake"));
            behaviours.ForEach(behaviour => Call(behaviour, "Start"));
        }

        /// <summary>Holds the key down for the next frame only.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.pressed = key;
        }

        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (KeyValuePair<float, Action> item in scheduled.ToArray())
            {
                if (item.Key <= Time.time && scheduled.Remove(item))
                {
                    item.Value();
                }
            }
            foreach (Coroutine coroutine in Coroutines.ToArray())
            {
                if (coroutine.resumeAt <= Time.time && Coroutines.Contains(coroutine))
                {
                    coroutine.Step();
                }
            }
            LeanTween.Update();
            Input.pressed = KeyCode.None;
        }

        internal static void Schedule(float delay, Action action)
        {
            scheduled.Add(new KeyValuePair<float, Action>(Time.time + delay, action));
        }

        /// <summary>Every object of the scene in tree order, parents before their children.</summary>
        public static IEnumerable<GameObject> All()
        {
            return Roots.ToArray().SelectMany(Tree);
        }

        static IEnumerable<GameObject> Tree(GameObject gameObject)
        {
            yield return gameObject;
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                foreach (GameObject child in Tree(gameObject.transform.GetChild(i).gameObject))
                {
                    yield return child;
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return All().SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(behaviour, null);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        internal static KeyCode pressed;

        public static bool GetKeyDown(KeyCode key)
        {
            return key == pressed;
        }
    }
}
