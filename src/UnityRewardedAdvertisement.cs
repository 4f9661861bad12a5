/*
 * Wraps the rewarded video placement of Unity Ads. Show broadcasts a pre-show message and then
 * displays the ad. The ad's result callback marks it finished and passes the result to the
 * callback given to the constructor.
 */
using System;
using com.ootii.Messages;
using UnityEngine.Advertisements;

public class UnityRewardedAdvertisement : IAdvertisement
{
    const string RewardedVideoName = "rewardedVideo";

    public bool IsReady { get { return Advertisement.IsReady(RewardedVideoName); } }
    public bool IsFinished { get; private set; }
    public Action<ShowResult> OnFinished { get; private set; }

    public UnityRewardedAdvertisement(Action<ShowResult> onFinished)
    {
        OnFinished = onFinished;
    }

    public void Show()
    {
        var options = new ShowOptions { resultCallback = OnShowCallback };
        MessageDispatcher.SendMessage(BBZ_Messages.OnPreShowAd, 0f);
        Advertisement.Show(RewardedVideoName, options);
    }

    public void OnShowCallback(ShowResult result)
    {
        // IsFinished is set first, so the callback already sees it as true.
        IsFinished = true;
        if (OnFinished != null) OnFinished(result);
    }
}
