/*
 * Counts the displayed total of the player's beats up to each new value. Session initialization
 * sets both the target and the shown value to the stored total without animating. Each
 * OnReceivedBeats relay event sets a new target, completes any running count tween, and then
 * tweens the shown number linearly at 0.05 seconds per beat while punching the scale. When the
 * count finishes, the object scales back to its Start-time size.
 */
using DG.Tweening;
using Plugins.AER.Scripts;
using UnityEngine;
using UnityEngine.UI;


public class TotalBeatsUI : SBB_BaseBehavior {
    #region fields
    private Text _textContainer;

    private int _targetValue;
    private int _currentValue;
    private Tweener _textTween;

    private int _amountToIncrease;

    [SerializeField]
    private float _scaleAmount = 0.2f;
    private Vector3 _originalScale = Vector3.one;
    #endregion

    #region methods
    protected override void Awake() {
        base.Awake();
        AdvancedEventRelay.Instance.SubscribeToEvent(SBB_PlayerEvents.OnReceivedBeats, HandleBeatsReceivedEvent);
    }

    private void Start() {
        _originalScale = transform.localScale;
        _textContainer = GetComponent<Text>();
        UpdateTextContainer();
    }

    protected override void OnSessionInitialized(SBB_GameSession session) {
        _targetValue = session.Player.TotalCollectedBeats.Value;
        _currentValue = _targetValue;
    }

    private void HandleBeatsReceivedEvent(AdvancedEventArgs args) {
        var player = (SBB_Player)args.EventSender;

        // A null or destroyed player fails Unity's object truth test and is ignored.
        if (!player)
            return;

        _targetValue = player.TotalCollectedBeats;

        if (_textTween != null) {
            // Kill(true) completes the old tween, jumping _currentValue to its old target so the
            // new count starts from there.
            _textTween.Kill(true);
        }

        // For example, going from 40 to 52 gives 12 beats, 12 / 4 = 3 punch loops and a 0.6-second
        // count.
        _amountToIncrease = Mathf.Abs(_currentValue - _targetValue);

        transform
            .DOPunchScale(Vector3.one * _scaleAmount, 0.2f, 10, 1)
            .SetEase(Ease.InOutSine)
            .SetLoops(_amountToIncrease / 4);

        _textTween = DOTween.To(OnChangeCurrentValue, _currentValue, _targetValue, _amountToIncrease * 0.05f);
        _textTween.SetEase(Ease.Linear);
        _textTween.OnComplete(TweenCompleteCallback);
    }

    private void OnChangeCurrentValue(float newValue) {
        // The tween drives a float, so the value is rounded to the nearest whole beat for display.
        _currentValue = Mathf.RoundToInt(newValue);
        UpdateTextContainer();
    }

    private void UpdateTextContainer() {
        _textContainer.text = _currentValue.ToString();
    }

    private void TweenCompleteCallback() {
        transform.DOScale(_originalScale, 0.2f);
        _textTween = null;
    }
    #endregion
}
