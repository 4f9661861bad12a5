/*
 * Wraps one Koreography track so each of its events can be scored at most once per run, by pairing
 * every event with a ConsumableKoreographyEvent that carries a consumed flag. The hit window is
 * kept in milliseconds and turned into a sample count on each read, then centred on the
 * Koreography's latest sample time. TryConsumeEventInsideHitWindow asks the track for events in
 * that range and marks the first one consumed. Reset clears every flag and resets the
 * Koreography's timings so the track can be played again.
 */
using System.Collections.Generic;
using System.Linq;
using SonicBloom.Koreo;
using UnityEngine;

public class SBB_KoreographyTrack
{
    public Koreography Koreography;
    public KoreographyTrack KoreographyTrack;

    public float EventHitWindowInMs;

    public SBB_KoreographyTrack(Koreography koreography, string trackId, float eventHitWindowInMs)
    {
        Koreography = koreography;
        // The track is looked up once here, so the wrapper list built below matches the events the
        // track holds at construction time.
        KoreographyTrack = Koreography.GetTrackByID(trackId);

        var koreographyEvents = KoreographyTrack.GetAllEvents();
        ConsumableKoreographyEvents = new List<ConsumableKoreographyEvent>(koreographyEvents.Count);

        foreach (var koreographyEvent in koreographyEvents)
            ConsumableKoreographyEvents.Add(new ConsumableKoreographyEvent(this, koreographyEvent));

        EventHitWindowInMs = eventHitWindowInMs;
    }

    public List<ConsumableKoreographyEvent> ConsumableKoreographyEvents { get; private set; }
    public float SampleRate => Koreography.SampleRate;

    /// <summary>
    /// Recomputed on every read, so changing EventHitWindowInMs takes effect at once; for example
    /// 100 ms at 44100 Hz gives 0.001 * 100 * 44100 = 4410 samples on each side, with any fraction
    /// cut off.
    /// </summary>
    public int HitWindowSampleWidth => (int) (0.001f * EventHitWindowInMs * SampleRate);

    public bool IsEventInsideHitWindow(ConsumableKoreographyEvent consumableKoreographyEvent)
    {
        var startSample = consumableKoreographyEvent.StartSample;
        var currentSampleTime = Koreography.GetLatestSampleTime();
        var sampleWidth = HitWindowSampleWidth;
        var sampleDiff = Mathf.Abs(startSample - currentSampleTime);

        // The bound is inclusive, so an event exactly one window width away still counts.
        return sampleDiff <= sampleWidth;
    }

    public int TotalEventsInsideHitWindow()
    {
        var eventList = new List<KoreographyEvent>();

        GetEventsInsideHitWindow(ref eventList);

        return eventList.Count;
    }

    public bool TryConsumeEventInsideHitWindow()
    {
        var eventList = new List<KoreographyEvent>();
        GetEventsInsideHitWindow(ref eventList);

        if (eventList.Count <= 0)
            return false;

        // The wrapper is found by matching its underlying event; only the first event the range
        // query returns is checked, and if it is already consumed the call returns false without
        // trying later ones.
        var consumableKoreographyEvent = ConsumableKoreographyEvents.FirstOrDefault(candidate =>
            candidate.KoreographyEvent.Equals(eventList[0]));

        if (consumableKoreographyEvent == null)
            return false;

        if (consumableKoreographyEvent.IsConsumed)
            return false;

        consumableKoreographyEvent.Consume();

        return true;
    }

    public void Reset()
    {
        ResetConsumableEvents();

        Koreography.ResetTimings();
    }

    public void ResetConsumableEvents()
    {
        foreach (var consumableKoreographyEvent in ConsumableKoreographyEvents)
            consumableKoreographyEvent.Reset();
    }

    public void GetEventsInsideHitWindow(ref List<KoreographyEvent> refEventList)
    {
        // The window spans the latest sample time minus and plus the sample width, so its full
        // width is twice HitWindowSampleWidth.
        var currentSampleTime = Koreography.GetLatestSampleTime();
        var sampleWidth = HitWindowSampleWidth;
        var minSampleTime = currentSampleTime - sampleWidth;
        var maxSampleTime = currentSampleTime + sampleWidth;

        KoreographyTrack.GetEventsInRange(minSampleTime, maxSampleTime, refEventList);
    }
}

public class ConsumableKoreographyEvent
{
    private SBB_KoreographyTrack _owner;

    public ConsumableKoreographyEvent(SBB_KoreographyTrack owner, KoreographyEvent koreographyEvent)
    {
        _owner = owner;
        KoreographyEvent = koreographyEvent;
    }

    public KoreographyEvent KoreographyEvent { get; protected set; }
    public float StartSample => KoreographyEvent.StartSample;

    public bool IsConsumed { get; protected set; }

    public event ConsumedEvent OnConsumed;

    public bool IsInsideHitWindow()
    {
        return _owner.IsEventInsideHitWindow(this);
    }

    public void Consume()
    {
        IsConsumed = true;
        // Raised on every call, so callers that must not count a hit twice check IsConsumed first,
        // as TryConsumeEventInsideHitWindow does.
        OnConsumed?.Invoke();
    }

    public void Reset()
    {
        // Reset clears the flag without raising OnConsumed.
        IsConsumed = false;
    }

    public delegate void ConsumedEvent();
}
