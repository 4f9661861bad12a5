/*
 * When a session ends, writes the number of beats collected in it into the Text on the same
 * object.
 */
using UnityEngine.UI;

public class EndScoreTextUI : SBB_BaseBehavior
{
    protected override void OnSessionEnded(SBB_GameSession session, EndOfSessionResult result)
    {
        GetComponent<Text>().text = result.BeatsCollectedInSession.ToString();
    }
}
