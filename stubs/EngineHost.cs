// Stand-in for the game engine's player loop (not engine API): the host's own calls. It plays the engine's part:
// runs the life cycle of components, clones objects, steps frames of a given length, sends pause and resume, delivers
// pointer clicks and holds the Resources assets. The start (example/) and the tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> SceneObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();
        private static int _frameCount;
        private static string _prefsPath = Environment.GetEnvironmentVariable("GAME_PREFS_FILE") ?? "player.prefs";

        /// <summary>
        /// Raised once a frame after the updates and coroutines, with Time.deltaTime set (tweens and delayed messages
        /// advance on it).
        /// </summary>
        public static event Action FrameUpdate;

        /// <summary>
        /// Raised when the running game is ended by Restart, so the plug-ins drop what they held.
        /// </summary>
        public static event Action Restarted;

        /// <summary>
        /// Set once Application.Quit has been called.
        /// </summary>
        public static bool HasQuit { get; internal set; }

        /// <summary>
        /// The file PlayerPrefs are kept in: the GAME_PREFS_FILE setting, else player.prefs in the working folder.
        /// </summary>
        public static string PrefsPath
        {
            get { return _prefsPath; }
            set { _prefsPath = value; PlayerPrefs.Reload(); }
        }

        #region Host calls
        /// <summary>
        /// A GameObject that is an asset (a prefab): its components get no life cycle until it is instantiated.
        /// </summary>
        public static GameObject CreatePrefab(string name)
        {
            var prefab = new GameObject(name);
            prefab._isAsset = true;
            return prefab;
        }

        public static void RegisterResource(string path, Object asset)
        {
            Resources.Assets[path] = asset;
        }

        public static void Step(float deltaTime)
        {
            _frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            RunStarts();
            foreach (var behaviour in _behaviours.ToList())
                if (behaviour._isEnabled && behaviour._started)
                    SendMessage(behaviour, "Update");
            ResumeCoroutines(false);
            if (FrameUpdate != null) FrameUpdate();
            ResumeCoroutines(true);
        }

        public static void SetApplicationPaused(bool paused)
        {
            foreach (var behaviour in _behaviours.ToList())
                if (behaviour._isEnabled)
                    SendMessage(behaviour, "OnApplicationPause", paused);
        }

        /// <summary>
        /// A pointer click on the object's button; none lands on an inactive object or under a CanvasGroup that
        /// blocks no raycasts.
        /// </summary>
        public static bool Click(GameObject target)
        {
            var button = target ? target.GetComponent<DoozyUI.UIButton>() : null;
            if (button == null || !target.activeInHierarchy) return false;
            for (var t = target.transform; t != null; t = t.parent)
            {
                var group = t.gameObject.GetComponent<CanvasGroup>();
                if (group != null && !group.blocksRaycasts) return false;
            }
            button.OnClick.Invoke();
            return true;
        }

        /// <summary>
        /// Ends the running game as closing the app does: every object and asset is gone, time starts again, and
        /// only what PlayerPrefs saved to the file is kept.
        /// </summary>
        public static void Restart()
        {
            foreach (var component in SceneObjects.SelectMany(go => go.Components)) component._destroyed = true;
            foreach (var go in SceneObjects) go._destroyed = true;
            foreach (var asset in Resources.Assets.Values) asset._destroyed = true;
            Resources.Assets.Clear();
            SceneObjects.Clear();
            _behaviours.Clear();
            _coroutines.Clear();
            Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0;
            HasQuit = false;
            PlayerPrefs.Reload();
            if (Restarted != null) Restarted();
        }
        #endregion

        #region Life cycle
        internal static void ComponentAdded(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour == null || !component.gameObject.InScene) return;
            _behaviours.Add(behaviour);
            if (component.gameObject.activeInHierarchy)
                Enable(behaviour);
        }

        internal static void ActiveStateChanged(GameObject go, bool wasActive)
        {
            if (!go.InScene || wasActive == go.activeInHierarchy) return;
            if (wasActive) Deactivate(go);
            else Activate(go);
        }

        private static void Activate(GameObject go)
        {
            foreach (var behaviour in go.Components.OfType<MonoBehaviour>().ToList())
                if (go.activeInHierarchy) Enable(behaviour);
            foreach (var child in go.transform.Children.ToList())
                if (go.activeInHierarchy && child.gameObject.activeSelf) Activate(child.gameObject);
        }

        private static void Deactivate(GameObject go)
        {
            foreach (var behaviour in go.Components.OfType<MonoBehaviour>().ToList())
                Disable(behaviour);
            foreach (var child in go.transform.Children.ToList())
                Deactivate(child.gameObject);
        }

        private static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour._awoken)
            {
                behaviour._awoken = true;
                SendMessage(behaviour, "Awake");
            }
            if (behaviour._isEnabled || !behaviour.gameObject.activeInHierarchy) return;
            behaviour._isEnabled = true;
            SendMessage(behaviour, "OnEnable");
        }

        private static void Disable(MonoBehaviour behaviour)
        {
            _coroutines.RemoveAll(c => c.Owner == behaviour);
            if (!behaviour._isEnabled) return;
            behaviour._isEnabled = false;
            SendMessage(behaviour, "OnDisable");
        }

        private static void RunStarts()
        {
            List<MonoBehaviour> starting;
            while ((starting = _behaviours.Where(b => b._isEnabled && !b._started).ToList()).Count > 0)
            {
                foreach (var behaviour in starting.Where(b => b._isEnabled))
                {
                    behaviour._started = true;
                    SendMessage(behaviour, "Start");
                    SendMessage(behaviour, "OnApplicationPause", false);
                }
            }
        }

        /// <summary>
        /// Calls a message such as Awake or Update however it is declared (private, or in a base class). An exception
        /// is logged and the game goes on, as in the engine.
        /// </summary>
        private static void SendMessage(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = behaviour.GetType().FullName + "." + message;
            MethodInfo method;
            if (!_messages.TryGetValue(key, out method))
            {
                for (var type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                _messages[key] = method;
            }
            if (method == null || !behaviour) return;
            try
            {
                method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            if (Advance(coroutine)) _coroutines.Add(coroutine);
            return coroutine;
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var coroutine in _coroutines.ToList())
            {
                if (coroutine.AtEndOfFrame != endOfFrame || (!endOfFrame && coroutine.ResumeFrame > _frameCount)) continue;
                if (!Advance(coroutine)) _coroutines.Remove(coroutine);
            }
        }

        /// <summary>
        /// Runs the coroutine to its next yield; false once it has finished.
        /// </summary>
        private static bool Advance(Coroutine coroutine)
        {
            while (coroutine.Routines.Count > 0)
            {
                var routine = coroutine.Routines.Peek();
                if (!routine.MoveNext())
                {
                    coroutine.Routines.Pop();
                    continue;
                }
                if (routine.Current is IEnumerator)
                {
                    coroutine.Routines.Push((IEnumerator)routine.Current);
                    continue;
                }
                coroutine.AtEndOfFrame = routine.Current is WaitForEndOfFrame;
                coroutine.ResumeFrame = _frameCount + 1;
                return true;
            }
            return false;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// The loader's part: serialized events, lists and plain serializable classes are never null.
        /// </summary>
        internal static void InitializeSerializedFields(Component component)
        {
            foreach (var field in SerializedFields(component.GetType()))
            {
                var type = field.FieldType;
                if (field.GetValue(component) != null || typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract)
                    continue;
                if (type.IsArray)
                    field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                else if (type == typeof(UnityEvent) || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) || (type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false)))
                    field.SetValue(component, Activator.CreateInstance(type, true));
            }
        }

        /// <summary>
        /// Public fields, [SerializeField] fields and the fields behind [SerializeField] properties.
        /// </summary>
        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != typeof(Component) && type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var property = field.Name.EndsWith(">k__BackingField")
                        ? type.GetProperty(field.Name.Substring(1, field.Name.IndexOf('>') - 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        : null;
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)) || (property != null && property.IsDefined(typeof(SerializeField))))
                        yield return field;
                }
            }
        }

        /// <summary>
        /// Instantiate: copies the object's hierarchy with its serialized fields; references inside the copy point at
        /// the copied objects.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            var sourceRoot = original is Component ? ((Component)(Object)original).gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            var root = CopyHierarchy(sourceRoot, map);
            root.name = sourceRoot.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (var field in SerializedFields(pair.Key.GetType()))
                    field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), map));
            if (parent != null) root.transform.SetParent(parent, false);
            foreach (var component in map.Values.OfType<Component>())
                ComponentAdded(component);
            return (T)map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            var sourceTransform = source.transform;
            if (sourceTransform is RectTransform)
                copy.AddComponent<RectTransform>().sizeDelta = ((RectTransform)sourceTransform).sizeDelta;
            copy.transform.localPosition = sourceTransform.localPosition;
            copy.transform.localRotation = sourceTransform.localRotation;
            copy.transform.localScale = sourceTransform.localScale;
            map[sourceTransform] = copy.transform;
            foreach (var component in source.Components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone._gameObject = copy;
                copy.Components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in sourceTransform.Children)
            {
                var childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object && map.TryGetValue((Object)value, out mapped)) return mapped;
            if (value is UnityEvent) return new UnityEvent();
            var list = value as IList;
            if (list != null && (value.GetType().IsArray || value.GetType().IsGenericType))
            {
                var copy = value.GetType().IsArray ? (IList)Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
                for (var i = 0; i < list.Count; i++)
                {
                    if (copy.IsFixedSize) copy[i] = CopyValue(list[i], map);
                    else copy.Add(CopyValue(list[i], map));
                }
                return copy;
            }
            return value;
        }
        #endregion
    }
}
