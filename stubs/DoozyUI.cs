// Stand-in for the UI framework (DoozyUI): only the members the game calls, written from its callers. The show and
// hide animations are left out: an element shows and hides at once, and each "finish" event follows its "start".
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace DoozyUI
{
    /// <summary>
    /// A named panel of the UI, found through the UIManager by its name and category. It registers itself on Awake;
    /// one that starts hidden deactivates its GameObject on Start.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class UIElement : MonoBehaviour
    {
        public string elementName;
        public string elementCategory;
        public bool startHidden;

        public UnityEvent OnInAnimationsStart = new UnityEvent();
        public UnityEvent OnInAnimationsFinish = new UnityEvent();
        public UnityEvent OnOutAnimationsStart = new UnityEvent();

        public bool isVisible { get; private set; }

        public CanvasGroup CanvasGroup
        {
            get { return GetComponent<CanvasGroup>(); }
        }

        private void Awake()
        {
            UIManager.Register(this);
            if (!startHidden)
                SetVisible(true);
        }

        /// <summary>
        /// An element that starts hidden hides once the scene has awoken, unless it has been shown already.
        /// </summary>
        private void Start()
        {
            if (startHidden && !isVisible)
                gameObject.SetActive(false);
        }

        public void Show(bool instantAction)
        {
            gameObject.SetActive(true);
            SetVisible(true);
            OnInAnimationsStart.Invoke();
            OnInAnimationsFinish.Invoke();
        }

        public void Hide(bool instantAction, bool shouldDisable = true)
        {
            OnOutAnimationsStart.Invoke();
            SetVisible(false);
            if (shouldDisable)
                gameObject.SetActive(false);
        }

        private void SetVisible(bool visible)
        {
            isVisible = visible;
            UIManager.SetVisible(this, visible);
        }
    }

    /// <summary>
    /// Knows every UIElement and which are visible, the most recently shown first.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        private static readonly List<UIElement> _elements = new List<UIElement>();
        private static readonly List<UIElement> _visibleElements = new List<UIElement>();
        private static UIManager _instance;

        static UIManager()
        {
            EngineHost.Restarted += () =>
            {
                _elements.Clear();
                _visibleElements.Clear();
            };
        }

        /// <summary>
        /// The scene's UIManager; when the scene has none, one is made on a new GameObject.
        /// </summary>
        public static UIManager Instance
        {
            get
            {
                if (!_instance)
                    new GameObject("UIManager").AddComponent<UIManager>();
                return _instance;
            }
        }

        private void Awake()
        {
            _instance = this;
        }

        public static List<UIElement> GetUiElements(string elementName, string elementCategory)
        {
            return _elements.Where(e => e.elementName == elementName && e.elementCategory == elementCategory).ToList();
        }

        public static List<UIElement> GetVisibleUIElements()
        {
            return _visibleElements.ToList();
        }

        public static void ShowUiElement(string elementName, string elementCategory)
        {
            foreach (var element in GetUiElements(elementName, elementCategory))
                element.Show(false);
        }

        public static void HideUiElement(string elementName, string elementCategory)
        {
            foreach (var element in GetUiElements(elementName, elementCategory))
                element.Hide(false);
        }

        internal static void Register(UIElement element)
        {
            _elements.Add(element);
        }

        internal static void SetVisible(UIElement element, bool visible)
        {
            _visibleElements.Remove(element);
            if (visible)
                _visibleElements.Insert(0, element);
        }
    }

    /// <summary>
    /// A button of the UI: a pointer click (delivered by the host) raises OnClick.
    /// </summary>
    public class UIButton : MonoBehaviour
    {
        public UnityEvent OnClick = new UnityEvent();
        public Loop normalLoop = new Loop();
    }

    /// <summary>
    /// The setting of an animation a button loops while it rests (the animation itself is left out).
    /// </summary>
    [Serializable]
    public class Loop
    {
    }
}
