// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform). Unity is not rebuilt: this holds only what the game's
// scripts and the start call, doing the engine's own work on plain objects in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Removes a game object from the scene once the delay has passed in scaled time.</summary>
        public static void Destroy(Object obj, float t)
        {
            // Only game objects can be passed in this stub: the cast throws for a component,
            // whereas Unity's Destroy accepts a component and removes it.
            GameObject gameObject = (GameObject)obj;
            Engine.Schedule(t, () =>
            {
                gameObject.transform.SetParent(null);
                Engine.Roots.Remove(gameObject);
            });
        }

        /// <summary>Copies the object, its components and children, and places the copy at the root.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The rotation is ignored, and no Awake runs on the copy, whereas Unity applies the
            // rotation and runs Awake on an active copy at once.
            GameObject copy = Copy(original);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            return copy;
        }

        static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name);
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                {
                    copy.Add(component.CopyFor(copy));
                }
            }
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            for (int i = 0; i < original.transform.childCount; i++)
            {
                Copy(original.transform.GetChild(i).gameObject).transform.SetParent(copy.transform);
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.Roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now; the frame loop resumes it after its wait.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Engine.Coroutines.ToArray())
            {
                if (coroutine.owner == this)
                {
                    coroutine.Stop();
                }
            }
        }

        /// <summary>Calls the named method, private ones included, after the delay in scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Engine.Schedule(time, () => method.Invoke(this, null));
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;

        internal void Step()
        {
            if (!routine.MoveNext())
            {
                Stop();
                return;
            }
            resumeAt = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        internal void Stop()
        {
            Engine.Coroutines.Remove(this);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public int childCount => children.Count;

        /// <summary>
        /// The position just adds the parents' local offsets and ignores their rotation and scale,
        /// which Unity applies.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>
        /// The child keeps its localPosition, so its world position moves with the new parent,
        /// unlike Unity's SetParent, which by default keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parentTransform == null)
            {
                Engine.Roots.Remove(gameObject);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent == null)
            {
                Engine.Roots.Add(gameObject);
            }
            else
            {
                newParent.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Finds a direct child by its name, or null.</summary>
        public Transform Find(string n)
        {
            // Unlike Unity's Find, a name containing slashes is not followed as a path.
            return children.Find(child => child.name == n);
        }
    }
}
