/*
 * Keeps its game object hidden except while a game session runs: Awake deactivates it, and the
 * session-began and session-ended callbacks switch it on and off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivateDuringGameSession : SBB_BaseBehavior
{
    protected override void Awake()
    {
        base.Awake();
        gameObject.SetActive(false);
    }

    protected override void OnSessionBegan(SBB_GameSession session)
    {
        gameObject.SetActive(true);
    }

    protected override void OnSessionEnded(SBB_GameSession session, SBB_GameSession.EndOfSessionResult result)
    {
        gameObject.SetActive(false);
    }
}
