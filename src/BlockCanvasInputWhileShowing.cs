using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DoozyUI;

/// <summary>
/// Blocks clicks on all other visible DoozyUI elements while the parent element is showing
/// </summary>
public class BlockCanvasInputWhileShowing : MonoBehaviour
{
    [SerializeField]
    private UIElement _parentUI;

    private List<UIElement> _blockedUiElements = new List<UIElement>();

    private void Awake()
    {
        _parentUI.OnInAnimationsStart.AddListener(OnShow);
        _parentUI.OnOutAnimationsStart.AddListener(OnHide);
    }

    private void OnShow()
    {
        SetAllOtherUiElementsInteractable(false);
    }

    private void OnHide()
    {
        SetAllOtherUiElementsInteractable(true);
    }

    private void SetAllOtherUiElementsInteractable(bool interactable)
    {
        // Only elements visible at this moment are affected, and those blocked on show that have
        // hidden since; an element shown later is not blocked.
        var visibleUiElements = UIManager.GetVisibleUIElements().Union(_blockedUiElements).ToList();
        _blockedUiElements = interactable ? new List<UIElement>() : visibleUiElements;

        // Every element except the parent is blocked when it shows and unblocked when it hides.
        foreach(UIElement visibleUiElement in visibleUiElements.Where(visibleElement => !visibleElement.Equals(_parentUI)))
        {
            visibleUiElement.CanvasGroup.blocksRaycasts = interactable;
        }
    }
}
