/*
 * Runs a one-shot request to show an advertisement. SendRequest starts a coroutine on the shared
 * CoroutineHelper, which polls the advertisement once per frame until it is ready or a time limit
 * passes. Every status change goes through UpdateStatus, which notifies subscribed observers.
 * IsDone becomes true only after the final status is set. Only a request that is still waiting to
 * be sent can start, so each instance runs at most once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowAdRequest : IRequest, IObservable<IRequestObserver>
{
    #region FIELDS

    private delegate void RequestEvent(IRequest request);
    private event RequestEvent StatusChanged;

    /// <summary>
    /// Seconds of scaled game time (Time.time) that the advertisement has to become ready; with
    /// timeScale at zero this clock stops.
    /// </summary>
    private const float RequestTimeOutLimit = 4f;

    #endregion FIELDS

    #region PROPERTIES

    public bool LogDebugMessages;

    public string PlacementId { get; private set; }
    public ERequestStatus Status { get; protected set; }
    public IAdvertisement Advertisement { get; private set; }
    public bool IsDone { get; protected set; }

    #endregion

    #region CONSTRUCTOR

    public ShowAdRequest(IAdvertisement advertisement)
    {
        IsDone = false;
        Advertisement = advertisement;
        // Observers can only be added after construction, so this first notification reaches no
        // one.
        UpdateStatus(ERequestStatus.WaitingToBeSent);
    }

    #endregion CONSTRUCTOR

    #region METHODS

    public void SendRequest()
    {
        // Later calls are ignored, because the coroutine moves the status past WaitingToBeSent
        // before its first yield.
        if (!Status.Equals(ERequestStatus.WaitingToBeSent)) return;

        CoroutineHelper.Instance.StartCoroutine(SendRequestCoroutine());
    }

    private IEnumerator SendRequestCoroutine()
    {
        UpdateStatus(ERequestStatus.AttemptingRequest);

        float startTime = Time.time;
        while (true)
        {
            float currentTime = Time.time;

            float requestElapsedTime = currentTime - startTime;
            DebugWatch("Elapsed Request Time:", requestElapsedTime.ToString(CultureInfo.InvariantCulture));

            // The timeout is checked before readiness, so an advertisement that first becomes
            // ready at, say, 4.1 seconds is never shown.
            if (requestElapsedTime > RequestTimeOutLimit)
            {
                UpdateStatus(ERequestStatus.RequestTimedOut);
                break;
            }

            if (Advertisement.IsReady)
            {
                Advertisement.Show();

                // Success means Show was called, not that the advertisement finished playing.
                UpdateStatus(ERequestStatus.RequestedSuccessfully);
                break;
            }

            yield return null;
        }

        Log("Request Terminated");
        IsDone = true;
    }

    private void UpdateStatus(ERequestStatus newStatus)
    {
        Status = newStatus;
        Log("Request status updated to " + Status);
        OnStatusChanged(this);
    }

    #endregion

    #region OBSERVER

    public void AddObserver(IRequestObserver observer)
    {
        StatusChanged += observer.OnRequestStatusChanged;
    }

    public void RemoveObserver(IRequestObserver observer)
    {
        StatusChanged -= observer.OnRequestStatusChanged;
    }

    protected virtual void OnStatusChanged(IRequest request)
    {
        RequestEvent handler = StatusChanged;
        if (handler != null) handler(request);
    }

    #endregion OBSERVER

    #region DEBUG

    private void Log(object message)
    {
        if (LogDebugMessages) Debug.Log("[" + GetType().Name + "] " + message);
    }

    private void DebugWatch(string description, string message)
    {
        if (LogDebugMessages) ConsoleProDebug.Watch("[" + GetType().Name + "] " + description, message);
    }

    #endregion DEBUG
}
