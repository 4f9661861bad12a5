// Stand-in for the game engine (UnityEngine): objects, components, assets and services that the game's scripts call,
// written from those calls. It does the engine's work for these members only; EngineHost.cs drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextInstanceId;
        private readonly int _instanceId = ++_nextInstanceId;
        internal bool _destroyed;

        public string name { get; set; }

        public int GetInstanceID() { return _instanceId; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o._destroyed; }
        public static bool operator ==(Object x, Object y) { return x ? (object)x == (object)y : !y; }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return _instanceId; }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return EngineHost.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return EngineHost.Clone(original, parent); }

        /// <summary>
        /// One scene is ever loaded here, so every object already outlives it.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineHost.SceneObjects.Where(go => go.InScene && go.activeInHierarchy).SelectMany(go => go.Components).OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started, _isEnabled;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool _isAsset;
        private bool _activeSelf = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Components.Add(new Transform { _gameObject = this });
            EngineHost.SceneObjects.Add(this);
        }

        public Transform transform { get { return (Transform)Components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy { get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool InScene { get { return !transform.Root.gameObject._isAsset && !_destroyed; } }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            var wasActive = activeInHierarchy;
            _activeSelf = value;
            EngineHost.ActiveStateChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);

            var component = (Component)Activator.CreateInstance(type, true);
            component._gameObject = this;
            EngineHost.InitializeSerializedFields(component);
            if (component is Transform)
                ((Transform)component).ReplaceTransform(transform);
            else
                Components.Add(component);
            EngineHost.ComponentAdded(component);
            return component;
        }

        public T GetComponent<T>() { return Components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return Components.OfType<T>().ToArray(); }

        public Component GetComponent(Type type) { return Components.FirstOrDefault(type.IsInstanceOfType); }

        /// <summary>
        /// Depth first: this object's own component, else one on an active child.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.Children)
            {
                var found = child.gameObject.activeSelf ? child.gameObject.GetComponentInChildren<T>() : default(T);
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform _parent;
        internal List<Transform> Children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return _parent; } }
        internal Transform Root { get { return _parent == null ? this : _parent.Root; } }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

        /// <summary>
        /// World position from the parents' positions and scales (rotations are left out).
        /// </summary>
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
            set { localPosition = _parent == null ? value : Divide(value - _parent.position, _parent.lossyScale); }
        }

        public Transform GetChild(int index) { return Children[index]; }
        public IEnumerator GetEnumerator() { return Children.ToList().GetEnumerator(); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var wasActive = gameObject.activeInHierarchy;
            var world = position;
            var worldScale = lossyScale;
            if (_parent != null) _parent.Children.Remove(this);
            _parent = newParent;
            if (_parent != null) _parent.Children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                localScale = _parent == null ? worldScale : Divide(worldScale, _parent.lossyScale);
            }
            EngineHost.ActiveStateChanged(gameObject, wasActive);
        }

        internal void ReplaceTransform(Transform old)
        {
            localPosition = old.localPosition;
            localScale = old.localScale;
            localRotation = old.localRotation;
            Children = old.Children;
            _parent = old._parent;
            if (_parent != null) _parent.Children[_parent.Children.IndexOf(old)] = this;
            foreach (var child in Children) child._parent = this;
            gameObject.Components[0] = this;
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }

    /// <summary>
    /// A transform with a size; its rect is centred on its position (pivot in the middle).
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    /// <summary>
    /// An orthographic camera: viewport points run from 0 to 1 across the visible area.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor;

        /// <summary>
        /// Returns the first Camera on any active scene object, without checking the MainCamera tag
        /// or whether the camera is enabled. Unity returns the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>
        /// Here and in ViewportToWorldPoint the camera's rotation is ignored, whereas Unity
        /// projects through the camera's full transform.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var center = transform.position;
            return new Vector3((position.x - center.x + orthographicSize * aspect) / (2 * orthographicSize * aspect),
                (position.y - center.y + orthographicSize) / (2 * orthographicSize), position.z - center.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var center = transform.position;
            return new Vector3(center.x + (position.x - 0.5f) * 2 * orthographicSize * aspect,
                center.y + (position.y - 0.5f) * 2 * orthographicSize, center.z + position.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only constructs the object. Unity also calls Awake and OnEnable on a ScriptableObject it
        /// creates.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    /// <summary>
    /// A phone held upright.
    /// </summary>
    public static class Screen
    {
        /// <summary>
        /// Fixed values, where Unity reports the current window or device size, so Camera.aspect is
        /// always 1080 / 1920 = 0.5625.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    /// <summary>
    /// Kept in the JSON file that EngineHost.PrefsPath names; values written with Save survive a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        private class Store
        {
            /// <summary>
            /// Ints, floats and strings sit in separate maps, so one key can hold a value of each
            /// type at once. In Unity, setting a key replaces its value whatever the type.
            /// </summary>
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store _store;

        private static Store Current
        {
            get
            {
                if (_store == null)
                    _store = File.Exists(EngineHost.PrefsPath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(EngineHost.PrefsPath)) : new Store();
                return _store;
            }
        }

        internal static void Reload() { _store = null; }

        public static int GetInt(string key, int defaultValue = 0) { int v; return Current.Ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { float v; return Current.Floats.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { string v; return Current.Strings.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Current.Ints[key] = value; }
        public static void SetFloat(string key, float value) { Current.Floats[key] = value; }
        public static void SetString(string key, string value) { Current.Strings[key] = value; }
        /// <summary>
        /// Nothing reaches the file except through this call. Unity also writes the prefs by itself
        /// when the application quits.
        /// </summary>
        public static void Save() { File.WriteAllText(EngineHost.PrefsPath, JsonSerializer.Serialize(Current)); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            return Assets.TryGetValue(path, out asset) && asset ? asset as T : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        /// <summary>
        /// Only sets the flag: the process and every later call keep running, whereas Unity ends
        /// the player.
        /// </summary>
        public static void Quit() { EngineHost.HasQuit = true; }
    }

    public sealed class WaitForEndOfFrame { }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour Owner;
        internal readonly Stack<IEnumerator> Routines = new Stack<IEnumerator>();
        internal int ResumeFrame;
        internal bool AtEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Routines.Push(routine);
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void RemoveListener(UnityAction call) { _listeners.Remove(call); }

        public void Invoke()
        {
            foreach (var listener in _listeners.ToList())
                listener();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }
}
