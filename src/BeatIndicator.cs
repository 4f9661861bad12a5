/*
 * Pulses the transform to the song's beat track. Each frame it finds the first beat event within
 * the next two seconds of audio. It then scales between the original size and ScaleMultiplier
 * times that size, according to how far away that beat is. The scale is largest when a beat is
 * first seen and shrinks to the original size as the beat arrives. OnEnable fetches the selected
 * song's Koreography and beat track, and OnDisable restores the original scale.
 */
using System;
using System.Collections.Generic;
using SonicBloom.Koreo;
using UnityEngine;
using UnityEngine.UI;

public class BeatIndicator : SBB_BaseBehavior
{
    private Vector3 _originalScale;
    private Vector3 _startingScale;
    private KoreographyTrack _track;
    private Koreography _koreo;
    public float ScaleMultiplier = 2f;
    private KoreographyEvent _currentEvent;
    private int _max;
    private int _min;

    protected override void Awake()
    {
        base.Awake();
        _originalScale = transform.localScale;
        _startingScale = _originalScale*ScaleMultiplier;
    }

    private void OnEnable()
    {

        var songSelector = (BBZ_SongSelector) Singleton<SBB_Player>.Instance.GetPlayerComponent<ISongSelector>();
		_koreo = songSelector.CurrentClipKoreography;
        _track = _koreo.GetTrackByID(TrackNames.Beat.ToString());
    }


    private void OnDisable()
    {
        transform.localScale = _originalScale;
    }

	private void Update()
    {
        if(_track == null) { return; }

        var events = new List<KoreographyEvent>();
        var time = _koreo.GetLatestSampleTime();
        // Two seconds of audio in samples, for example 88200 at 44100 Hz.
        var sampleWindow = (int)(2f * _koreo.SampleRate);


        var start = time; //current time
        var end = start + sampleWindow;

        
         _track.GetEventsInRange(start, end, events);

        if (events.Count <= 0)
        {
            _currentEvent = null;
             return;
        }

        // A newly seen beat records its current distance as the full range for the scaling below.
        if (_currentEvent != events[0])
        {
            _currentEvent = events[0];
            // At least one sample, so a beat first seen at the current sample gives 0 and not 0/0.
            _max = Mathf.Max(1, Mathf.Abs(_currentEvent.StartSample - time));
        }

        var current = Mathf.Abs(_currentEvent.StartSample - time);

        // Example: a beat first seen 88200 samples away gives 1.0 and full scale; at 44100 away it
        // gives 0.5, halfway between the two sizes.
        var normalizedScale = (float)current / _max;

        transform.localScale = Vector3.Lerp(_originalScale,_startingScale, normalizedScale);
    }
}
