// Stand-in for the Unity engine (UnityEngine), not Unity's code: objects and components, the
// frame loop that the example and the tests drive, Resources, PlayerPrefs, maths, logging, and the
// renderer, camera and audio device as plain data. Only what the game, example/ and tests/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The argument is ignored, so nothing is added; in Unity, adding a component with this
        /// attribute also adds the required component if it is missing.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

#pragma warning disable CS0660, CS0661 // equality as in Unity: a destroyed object equals null
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object obj) { return obj != null; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).persistent = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.sceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        /// <summary>
        /// Copies the hierarchy: new components (field initialisers run), public and serialized
        /// fields copied, references inside the hierarchy pointed at the copies; then Awake.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                        {
                            // Values other than mapped objects and generic lists are set by
                            // reference, so an array or plain class instance ends up shared by
                            // original and copy; Unity serializes such fields and gives the copy
                            // its own.
                            field.SetValue(pair.Value, Map(field.GetValue(pair.Key), map));
                        }
                    }
                }
            }
            Engine.Awaken(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { active = source.active };
            copy.transform.Attach(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                map[component] = copy.AddComponent(component.GetType());
            }
            source.transform.children.ForEach(child => Copy(child.gameObject, copy.transform, map));
            return copy;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj && map.TryGetValue(obj, out Object copy))
            {
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var listCopy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    listCopy.Add(Map(item, map));
                }
                return listCopy;
            }
            return value;
        }
    }
#pragma warning restore CS0660, CS0661

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, inScene = true, persistent;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Engine.sceneObjects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Awake runs when an object is first active.</summary>
        public void SetActive(bool value)
        {
            active = value;
            Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            // Awake waits for SetActive, Instantiate or the next RunFrame; Unity's AddComponent
            // calls Awake at once on an active object.
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs to the first yield at once; yield null resumes after the next Update.</summary>
        public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
    }

    public class WaitForEndOfFrame { }

    /// <summary>World position = parent's position + parent's lossyScale × localPosition; no rotation.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition, localEulerAngles;
        public Vector3 localScale = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } }

        public Vector3 lossyScale
        {
            get { return parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
            set
            {
                if (parentTransform is null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 offset = value - parentTransform.position, scale = parentTransform.lossyScale;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Attach(newParent);
            position = world;
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }
    }

    /// <summary>
    /// The player loop: RunFrame calls Start, Update, coroutines, LateUpdate, end-of-frame
    /// coroutines, then destroys and loads a scene that was asked for.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static string activeScene = "", pendingScene;
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;

        public static void RunFrame()
        {
            // Every frame lasts exactly 1/60 s, and only Awake, Start, Update and LateUpdate are
            // ever sent; Unity measures the frame time and also calls FixedUpdate, OnEnable,
            // OnDisable and OnDestroy.
            Time.deltaTime = 1f / 60f;
            Roots().ForEach(Awaken);
            List<MonoBehaviour> behaviours = Live().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            behaviours.ForEach(b => { if (IsLive(b)) Send(b, "Update"); });
            ResumeAll(false);
            behaviours.ForEach(b => { if (IsLive(b)) Send(b, "LateUpdate"); });
            ResumeAll(true);

            List<Object> destroyed = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (Object obj in destroyed)
            {
                if (obj is GameObject gameObject)
                {
                    DestroyHierarchy(gameObject);
                }
                else if (obj is Component component)
                {
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
            }
            if (pendingScene != null)
            {
                Load();
            }
        }

        /// <summary>Frames of 1/60 s for the given time.</summary>
        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 60f)); i++)
            {
                RunFrame();
            }
        }

        static void Load()
        {
            Roots().Where(g => !g.persistent).ToList().ForEach(DestroyHierarchy);
            activeScene = pendingScene;
            pendingScene = null;
            loading = true;
            // A name never registered throws KeyNotFoundException here; Unity logs an error that
            // the scene cannot be loaded.
            sceneBuilders[activeScene]();
            loading = false;
            Roots().ForEach(Awaken);
        }

        static List<GameObject> Roots() { return sceneObjects.Where(g => g.transform.parent is null).ToList(); }

        static IEnumerable<MonoBehaviour> Live() { return sceneObjects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(IsLive); }

        static bool IsLive(MonoBehaviour behaviour)
        {
            return behaviour.awoken && behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>Awake, once, for the behaviours of an active scene object and its children.</summary>
        internal static void Awaken(GameObject gameObject)
        {
            if (loading || !gameObject.inScene || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            gameObject.transform.children.ToList().ForEach(child => Awaken(child.gameObject));
        }

        internal static void DestroyHierarchy(GameObject gameObject)
        {
            gameObject.transform.children.ToList().ForEach(child => DestroyHierarchy(child.gameObject));
            gameObject.transform.Attach(null);
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            sceneObjects.Remove(gameObject);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add((owner, routine));
            }
        }

        static void ResumeAll(bool endOfFrame)
        {
            // Any yield other than WaitForEndOfFrame, a nested IEnumerator included, counts as
            // yield null, and a routine whose owner is not live is dropped; Unity runs a nested
            // routine to its end first and keeps the routines of a disabled behaviour running.
            var due = coroutines.Where(c => c.routine.Current is WaitForEndOfFrame == endOfFrame).ToList();
            coroutines.RemoveAll(due.Contains);
            due.ForEach(c => { if (IsLive(c.owner)) Guard(() => Resume(c.owner, c.routine)); });
        }

        /// <summary>Calls a message such as Update, private ones too; an exception is logged as Unity does.</summary>
        static void Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = method;
            }
            if (method != null)
            {
                // The return value is discarded, so an IEnumerator Start never runs its body;
                // Unity would run it as a coroutine.
                Guard(() => method.Invoke(behaviour, null));
            }
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError((e is TargetInvocationException ? e.InnerException : e).ToString());
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>Registered prefabs, else a blank placeholder asset named by its path.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Takes the hierarchy out of the scene: a prefab never wakes.</summary>
        public static void Register(string path, GameObject prefab)
        {
            foreach (GameObject gameObject in Hierarchy(prefab))
            {
                gameObject.inScene = false;
                Engine.sceneObjects.Remove(gameObject);
            }
            assets[path] = prefab;
        }

        static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.SelectMany(child => Hierarchy(child.gameObject)));
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                return assets.TryGetValue(path, out Object prefab) ? (T)prefab : null;
            }
            string key = typeof(T).Name + ":" + path;
            if (!assets.ContainsKey(key))
            {
                // An asset that was never registered is still made; Unity's Resources.Load gives
                // null when nothing is at the path.
                assets[key] = (T)Activator.CreateInstance(typeof(T));
                assets[key].name = path;
            }
            return (T)assets[key];
        }
    }
}
