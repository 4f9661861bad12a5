/*
 * Passes game session start and end on to UnityEvents set in the inspector, and passes nothing on
 * while _isEnabled is false.
 */
using UnityEngine;
using UnityEngine.Events;

public class SBB_UnityGameEvents : SBB_BaseBehavior
{
    public UnityEvent PreLeadInGameStart;
    public UnityEvent GameOver;

    [SerializeField] private bool _isEnabled = true;

    protected override void OnSessionBegan(SBB_GameSession session)
    {
        if (!_isEnabled)
            return;

        PreLeadInGameStart?.Invoke();
    }

    protected override void OnSessionEnded(SBB_GameSession session, EndOfSessionResult result)
    {
        if (!_isEnabled)
            return;

        GameOver?.Invoke();
    }
}
