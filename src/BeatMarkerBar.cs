/*
 * Scrolls beat markers across this bar in step with the current session's delayed sample time.
 * Once a session is initialized, each Update walks the movement track's consumable events,
 * allocates a pooled BeatMarkerUI when an event's x position enters the bar's rect bounds, and
 * releases it when the event leaves. It then positions every active marker. The hit window's width
 * is recomputed each frame from BeatMarkerSpeed and the track's hit window in milliseconds.
 * OnReset releases all markers and clears the session, so Update does nothing until the next
 * session is initialized.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BeatMarkerBar : SBB_BaseBehavior
{
    public List<BeatMarkerUI> ActiveBeatMarkers { get; protected set; }
    protected List<ConsumableKoreographyEvent> ConsumableKoreographyEvents;

    public float BeatMarkerSpeed = 1f;
    [SerializeField]
    private RectTransform _hitWindowUi;
    private RectTransform _rectTransform;
    public SBB_KoreographyTrack Track;
    private SBB_GameSession _currentSession;

    public RectTransform HitWindowUi { get { return _hitWindowUi; } }
    /// <summary>
    /// Window width in bar units is speed times the window in seconds. For example, a speed of 100
    /// and a 150 ms window give 100 × 0.15 = 15 units.
    /// </summary>
    public float HitWindowSizeInUnits { get { return BeatMarkerSpeed * (Track.EventHitWindowInMs * 0.001f); } }
    public float XMax { get { return _rectTransform.rect.xMax; } }
    public float XMin { get { return _rectTransform.rect.xMin; } }

    protected override void Awake()
    {
        base.Awake();

        _rectTransform = GetComponent<RectTransform>();
        ActiveBeatMarkers = new List<BeatMarkerUI>();
    }

    protected override void OnSessionInitialized(SBB_GameSession session)
    {
        _currentSession = session;
        Track = session.MovementTrack;
        ConsumableKoreographyEvents = Track.ConsumableKoreographyEvents;

        ResizeHitWindowUi();
    }

    private void ResizeHitWindowUi()
    {
        float camHeight = 2f * Camera.main.orthographicSize;
        float camWidth = camHeight * Camera.main.aspect;

        Vector3 hitWindowUiViewportSize = Camera.main.WorldToViewportPoint(HitWindowUi.sizeDelta);

        hitWindowUiViewportSize.x = HitWindowSizeInUnits;

        float hitWindowWorldPointSizeX = Camera.main.ViewportToWorldPoint(hitWindowUiViewportSize).x * 2.0f;

        Vector2 sizeDelta = HitWindowUi.sizeDelta;
        sizeDelta.x = hitWindowWorldPointSizeX/camWidth;
        HitWindowUi.sizeDelta = sizeDelta;
    }

    private void Update()
    {
        // Update is a no-op before OnSessionInitialized sets a session and again after OnReset
        // clears it.
        if(!_currentSession)
        {
            return;
        }

        // Markers are added or removed before positioning, so a marker allocated this frame is
        // also placed this frame.
        UpdateActiveBeatMarkers();
        ResizeHitWindowUi();
        foreach(BeatMarkerUI beatMarker in ActiveBeatMarkers)
        {
            beatMarker.RectTransform.localPosition = GetKoreographyEventPosition(beatMarker.ConsumableKoreographyEvent);
        }
    }

    private void UpdateActiveBeatMarkers()
    {
        // Each event falls into one of three cases. If it is inside the bounds with no marker, a
        // marker is allocated. If it is outside the bounds with a marker, that marker is released.
        // Otherwise nothing changes. Marker lookups scan ActiveBeatMarkers linearly, so each event
        // costs one pass over the active markers.
        foreach(ConsumableKoreographyEvent consumableKoreographyEvent in ConsumableKoreographyEvents)
        {
            Vector3 position = GetKoreographyEventPosition(consumableKoreographyEvent);

            bool koreographyEventIsVisible = KoreographyEventIsVisible(consumableKoreographyEvent);
            if(XPositionIsWithinVisibleBounds(position.x))
            {
                if(koreographyEventIsVisible)
                {
                    continue;
                }

                var beatMarker = BeatMarkerUI.Allocate(new BeatMarkerSettings(consumableKoreographyEvent, HitWindowUi));
                AddBeatMarker(beatMarker);
            }
            else
            {
                if(!koreographyEventIsVisible)
                {
                    continue;
                }

                // First cannot throw here, since KoreographyEventIsVisible has just found a
                // matching marker for this event.
                BeatMarkerUI activeBeatMarker = ActiveBeatMarkers.First(beatMarker => beatMarker.ConsumableKoreographyEvent.Equals(consumableKoreographyEvent));
                RemoveBeatMarker(activeBeatMarker);
            }
        }
    }

    private void AddBeatMarker(BeatMarkerUI beatMarker)
    {
        beatMarker.transform.SetParent(transform);
        beatMarker.transform.localScale = Vector3.one;
        //make the beatMarker exactly the size of its parent (self size)
        beatMarker.RectTransform.sizeDelta = new Vector2(beatMarker.RectTransform.sizeDelta.x, _rectTransform.sizeDelta.y);
        ActiveBeatMarkers.Add(beatMarker);
    }

    private void RemoveBeatMarker(BeatMarkerUI beatMarker)
    {
        // Release unsubscribes the marker from the event's OnConsumed and returns it to the pool,
        // so it must not be used after this.
        beatMarker.Release();
        ActiveBeatMarkers.Remove(beatMarker);
    }

    private bool KoreographyEventIsVisible(ConsumableKoreographyEvent consumableKoreographyEvent)
    {
        BeatMarkerUI activeBeatMarker = ActiveBeatMarkers.FirstOrDefault(beatMarker => beatMarker.ConsumableKoreographyEvent.Equals(consumableKoreographyEvent));
        // A null result means no active marker currently represents this event.
        return activeBeatMarker != default(BeatMarkerUI);
    }

    private Vector3 GetKoreographyEventPosition(ConsumableKoreographyEvent consumableKoreographyEvent)
    {
        // This value is the number of samples per unit of x. For example, a 44100 Hz track at
        // speed 100 gives 441, so an event one second ahead of the delayed time sits at x = -100.
        float projectionFactor = Track.SampleRate / BeatMarkerSpeed;

        Vector3 position = HitWindowUi.localPosition;
        // Only y and z come from the hit window, because x is replaced outright. An event
        // therefore reaches x = 0 at its start sample, upcoming events have negative x, and past
        // events have positive x.
        position.x = (_currentSession.DelayedSampleTime - consumableKoreographyEvent.StartSample) / projectionFactor;
        return position;
    }

    public bool XPositionIsWithinVisibleBounds(float x)
    {
        // The comparisons are strict, so a position exactly on either edge counts as outside and
        // gets no marker.
        return x > XMin && x < XMax;
    }
    
    protected override void OnReset()
    {
        _currentSession = null;
        ConsumableKoreographyEvents = null;
        // Releasing the markers here also drops their OnConsumed subscriptions to the old
        // session's events.
        ResetMarkers();
    }

    [FullInspector.InspectorButton]
    private void ResetMarkers()
    {
        foreach(BeatMarkerUI beatMarker in ActiveBeatMarkers)
        {
            beatMarker.Release();
        }
        ActiveBeatMarkers.Clear();
    }
}
