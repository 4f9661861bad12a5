/*
 * Hides the required UIElement when a session ends, but only while this object is active in the
 * hierarchy.
 */
using DoozyUI;
using UnityEngine;

[RequireComponent(typeof(UIElement))]
public class HowToPlayUI : SBB_BaseBehavior
{
    private UIElement _uiElement;

    protected override void Awake()
    {
        base.Awake();

        _uiElement = GetComponent<UIElement>();
    }

    protected override void OnSessionEnded(SBB_GameSession session, EndOfSessionResult result)
    {
        // An inactive object returns early, so Hide is not called on it.
        if (!gameObject.activeInHierarchy)
            return;

        _uiElement.Hide(true, true);
    }
}
