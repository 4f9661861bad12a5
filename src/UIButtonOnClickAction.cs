/*
 * Base class for button behaviours. It caches the required UIButton in Awake and keeps
 * HandleOnClickEvent subscribed to the button's click only while the component is enabled;
 * subclasses override that handler.
 */
using DoozyUI;
using FullInspector;
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class UIButtonOnClickAction : BaseBehavior {
    protected UIButton Button;

    protected override void Awake()
    {
        base.Awake();
        Button = GetComponent<UIButton>();
    }

    protected virtual void OnEnable()
    {
        Button.OnClick.AddListener(HandleOnClickEvent);
    }

    protected virtual void OnDisable()
    {
        Button.OnClick.RemoveListener(HandleOnClickEvent);
    }

    protected virtual void HandleOnClickEvent()
    {
    }
}
