using System;
using System.Collections;
using UnityEngine;
using DoozyUI;

/// <summary>
/// Displays the the UIManager's loading panel while waiting for an advertisement to finish loading
/// </summary>
public class AdRequestHandlerUI : MonoBehaviour, IRequestObserver
{
    private void Awake()
    {
        // Subscribes for the lifetime of this object and is never removed here.
        AdPlayer.Instance.OnAdRequestSent += HandleAdRequestSentEvent;
    }

    private void HandleAdRequestSentEvent(AdPlayer player)
    {
        UIManager.Instance.ShowLoadingScreen();

        // Polls every frame until the request reports done, then hides the loading screen.
        StartCoroutine(HideLoadingScreenAfterCondition(() => player.CurrentRequest.IsDone));

        // The observer catches a timeout, which hides the screen earlier and explains why.
        player.CurrentRequest.AddObserver(this);
    }

    private IEnumerator HideLoadingScreenAfterCondition(Func<bool> condition)
    {
        while(!condition.Invoke())
        {
            yield return null;
        }

        UIManager.Instance.HideLoadingScreen();
    }

    public void OnRequestStatusChanged(IRequest request)
    {
        //if for any reason the request is considered failed (timeout), show an alert
        if(request.Status.Equals(ERequestStatus.RequestTimedOut))
        {
            UIManager.Instance.HideLoadingScreen();
            UIManager.Instance.ShowInfoPanel("Unable to request rewarded video. Please check your internet connection.");
        }
    }
}
