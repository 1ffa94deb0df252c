// Stand-in for the Unity engine's scene objects (UnityEngine): Object, GameObject, Component,
// Transform, MonoBehaviour and the renderers, and EngineLoop, the frame loop that the host steps in
// Unity's place. Nothing is drawn: renderers only hold their values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones a GameObject, or the GameObject of a component, with its components and children; the
        /// clone's fields that pointed into the original point at the clone's own parts.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return (T)original.MemberwiseClone();
            var map = new Dictionary<Object, Object>();
            var clones = new List<Component>();
            Clone(source, null, map, clones);
            foreach (Component clone in clones)
            {
                for (Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every field, private or not, is copied and remapped here, while Unity
                        // copies only serialized fields; Object references inside lists or arrays
                        // are not remapped here, unlike Unity.
                        if (field.GetValue(clone) is Object value && map.TryGetValue(value, out Object mapped))
                            field.SetValue(clone, mapped);
                    }
                }
            }
            foreach (Component clone in clones)
            {
                if (clone is MonoBehaviour behaviour) EngineLoop.Add(behaviour);
            }
            return (T)map[original];
        }

        static void Clone(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> clones)
        {
            // The clone keeps the original's name, where Unity adds "(Clone)" to it.
            var copy = (GameObject)source.MemberwiseClone();
            map[source] = copy;
            copy.components = new List<Component>();
            copy.transform = (Transform)source.transform.MemberwiseClone();
            copy.transform.children = new List<Transform>();
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            foreach (Component component in source.components)
            {
                var clone = (Component)component.MemberwiseClone();
                if (clone is MonoBehaviour behaviour) behaviour.started = false;
                map[component] = clone;
                copy.components.Add(clone);
                clones.Add(clone);
            }
            map[source.transform] = copy.transform;
            clones.Add(copy.transform);
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, copy.transform, map, clones);
        }
    }

    public sealed class GameObject : Object
    {
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>A RectTransform among the types makes it a UI object.</summary>
        public GameObject(string name = "GameObject", params Type[] types)
        {
            this.name = name;
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            foreach (Type type in types)
            {
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
            }
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only flips the flag: no OnEnable or OnDisable runs, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>A MonoBehaviour's Awake runs here, as it is added.</summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            // Awake runs here even when the GameObject is inactive, while Unity holds Awake back
            // until the object is active.
            if (component is MonoBehaviour behaviour) EngineLoop.Add(behaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            if (transform is T self) return self;
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>Positions without rotation or scale of the parent: a child's position is its parent's plus its own.</summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        public Transform parent => parentTransform;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>Keeps the world position, as Unity does by default.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }

    public class RectTransform : Transform { }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => EngineLoop.Invoke(this, methodName, time);

        public void StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
    }

    /// <summary>
    /// The frame loop that Unity runs: Start before a behaviour's first Update (an IEnumerator Start
    /// runs as a coroutine), then Update, due Invoke calls, due coroutines and OnGUI, each frame, for
    /// behaviours whose GameObject is active.
    /// </summary>
    public static class EngineLoop
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
            public int lastFrame;
        }

        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<Routine> routines = new List<Routine>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float time;
        static int frame;

        /// <summary>Forgets the scene, for a new launch.</summary>
        public static void Reset()
        {
            behaviours.Clear();
            invokes.Clear();
            routines.Clear();
            GUI.labels.Clear();
            time = 0;
            frame = 0;
        }

        internal static void Add(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            Call(behaviour, "Awake");
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, time + delay));

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps) => Advance(new Routine { owner = owner, steps = steps });

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frame++;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started || !behaviour.gameObject.activeInHierarchy) continue;
                behaviour.started = true;
                if (Call(behaviour, "Start") is IEnumerator steps) StartCoroutine(behaviour, steps);
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy) Call(behaviour, "Update");
            }
            foreach (var due in invokes.FindAll(i => i.at <= time + 1e-4f))
            {
                invokes.Remove(due);
                Call(due.owner, due.method);
            }
            foreach (Routine routine in routines.FindAll(r => r.resumeAt <= time + 1e-4f && r.lastFrame != frame))
                Advance(routine);
            GUI.labels.Clear();
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                // OnGUI runs once per frame here; Unity calls it for each GUI event, at least
                // layout and repaint, so often more than once.
                if (behaviour.started && behaviour.gameObject.activeInHierarchy) Call(behaviour, "OnGUI");
            }
        }

        static void Advance(Routine routine)
        {
            routine.lastFrame = frame;
            routines.Remove(routine);
            if (!routine.steps.MoveNext()) return;
            routine.resumeAt = time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            routines.Add(routine);
        }

        static object Call(MonoBehaviour behaviour, string method)
        {
            var key = (behaviour.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo info))
                methods[key] = info = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            // An exception from a message is rethrown with its own stack and stops the rest of the
            // frame; Unity logs it and goes on with the other behaviours.
            try
            {
                return info?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    /// <summary>Blank placeholder art.</summary>
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class AnimationState
    {
        public float length, speed, time;
    }

    /// <summary>Holds its clips' play state; nothing is animated.</summary>
    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string clip]
        {
            get
            {
                // An unknown clip name gets a new blank state, where Unity returns null.
                if (!states.ContainsKey(clip)) states[clip] = new AnimationState();
                return states[clip];
            }
        }

        /// <summary>
        /// Does nothing, while Unity plays the default clip.
        /// </summary>
        public void Play() { }
    }
}
