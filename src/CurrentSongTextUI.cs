/*
 * Shows the selected song's name on the attached Text. Awake registers it as an observer of the
 * player's song selector, and each selection replaces the text and plays a short scale punch.
 * _isAnimating stops a second punch from starting until the completion callback of the first one
 * clears it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CurrentSongTextUI : MonoBehaviour, ISongSelectorObserver
{
    #region fields
    private Text _textContainer;
    private Vector3 _originalScale;
    private bool _isAnimating;
    #endregion

    #region methods
    private void Awake()
    {
        _textContainer = GetComponent<Text>();
        _originalScale = transform.localScale;

        Singleton<SBB_Player>.Instance
            .GetPlayerComponent<ISongSelector>()
            .AddObserver(this);
    }

    public void OnSongSelected(ISongSelector selector)
    {
        UpdateTextWithAnimation(selector.SelectedSong.Name);
    }

    public void UpdateText(string text)
    {
        _textContainer.text = text;
    }

    public void UpdateTextWithAnimation(string text)
    {
        DoAnimation();
        UpdateText(text);
    }

    private void DoAnimation()
    {
        // A selection that arrives mid-punch still changes the text, because
        // UpdateTextWithAnimation sets it after this returns, but the tween is not restarted.
        if (_isAnimating)
            return;

        _isAnimating = true;

        // Restores the scale captured in Awake so the punch starts from the resting size.
        transform.localScale = _originalScale;
        transform.DOPunchScale(Vector3.one * 0.3f, 0.2f, 10, 1f)
            .OnComplete(AnimationEndCallback);
    }

    private void AnimationEndCallback()
    {
        _isAnimating = false;
    }
    #endregion
}
