/*
 * Mirrors the session's good-beats counter in a Text. The handler is attached to
 * TotalGoodBeatsConsumed when a session begins and detached when it ends, so only changes during a
 * live session are shown. A reset puts the text back to "0". Each change punches the scale using
 * the inspector-set Amount and Duration.
 */
using DG.Tweening;
using FullInspector;
using UnityEngine;
using UnityEngine.UI;

public class GoodBeatsConsumedUI : SBB_BaseBehavior
{
    private Text _textContainer;
    private Vector3 _originalScale;

    [InspectorHeader("Punch Animation")]
    public float Amount;
    public float Duration;
    #region methods
    protected override void Awake()
    {
        base.Awake();

        _textContainer = GetComponent<Text>();
        _originalScale = transform.localScale;
    }

    protected override void OnSessionBegan(SBB_GameSession session)
    {
        session.TotalGoodBeatsConsumed.AddObserver(HandleCounterValueChange);
    }

    protected override void OnSessionEnded(SBB_GameSession session, EndOfSessionResult result)
    {
        session.TotalGoodBeatsConsumed.RemoveObserver(HandleCounterValueChange);
    }

    protected override void OnReset()
    {
        _textContainer.text = "0";
    }

    private void HandleCounterValueChange(int value)
    {
        _textContainer.text = value.ToString();

        // Snapping back to the Awake scale first means a punch started while another is still
        // running begins from the resting size.
        transform.localScale = _originalScale;
        transform.DOPunchScale(Vector3.one * Amount, Duration, 10, 1f);
    }
    #endregion
}
