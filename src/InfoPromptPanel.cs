/*
 * An info panel that shows a message and runs a one-shot close callback. OnCloseAction is invoked
 * on the next close-button press and then cleared, so callers must set it again for each prompt.
 * The close button's idle loop animation is saved in Start so it can be switched off and restored.
 */
using System;
using System.Timers;
using DoozyUI;
using FullInspector;
using UnityEngine;
using UnityEngine.UI;
using Timer = System.Timers.Timer;

[RequireComponent(typeof(UIElement))]
public class InfoPromptPanel : BaseBehavior {

    #region Serialized Fields
    [SerializeField]
    private Text _textContainer;

    [SerializeField]
    private UIButton _closePanelButton;
    #endregion Serialized Fields

    public Action OnCloseAction;

    public UIButton ClosePanelButton {
        get { return _closePanelButton; }
    }

    private Loop closeButtonLoopAnimations;

    private void Start() {
        closeButtonLoopAnimations = ClosePanelButton.normalLoop;
        _closePanelButton.OnClick.AddListener(OnCloseButtonPressed);
    }

    private void OnCloseButtonPressed() {
        if (OnCloseAction != null) {
            OnCloseAction();
        }
        // Cleared after the press, so a callback runs at most once.
        OnCloseAction = null;
    }

    public void EnableCloseButtonAnimation(bool enable) {
        // A null loop stops the idle animation. Enabling restores the copy saved in Start, which
        // is still null if Start has not run yet.
        ClosePanelButton.normalLoop = enable ? closeButtonLoopAnimations : null;
    }

    public void SetMessage(string text) {
        _textContainer.text = text;
    }
}
