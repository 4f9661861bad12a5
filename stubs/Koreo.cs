// Stand-in for the music-sync library (SonicBloom.Koreo): only the members the game calls, written from its callers,
// plus what the start needs to fill a Koreography. Plain for the audio: the song's clip counts as playing from the
// Koreography's creation or its last ResetTimings, so its sample time follows the host's Time.time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SonicBloom.Koreo
{
    /// <summary>
    /// The timing of one song: its clip, its sample rate and its tracks of events.
    /// </summary>
    public class Koreography : ScriptableObject
    {
        private readonly List<KoreographyTrack> _tracks = new List<KoreographyTrack>();
        private float _startTime = Time.time;

        public int SampleRate { get; set; } = 44100;
        public AudioClip SourceClip { get; set; }

        public void AddTrack(KoreographyTrack track)
        {
            _tracks.Add(track);
        }

        public KoreographyTrack GetTrackByID(string id)
        {
            return _tracks.FirstOrDefault(track => track.ID == id);
        }

        /// <summary>
        /// The sample the clip has reached: the seconds since the last reset times the sample rate.
        /// </summary>
        public int GetLatestSampleTime()
        {
            return (int)((Time.time - _startTime) * SampleRate);
        }

        /// <summary>
        /// Starts the clip again from its first sample.
        /// </summary>
        public void ResetTimings()
        {
            _startTime = Time.time;
        }
    }

    /// <summary>
    /// A named track of events, kept in time order.
    /// </summary>
    public class KoreographyTrack
    {
        private readonly List<KoreographyEvent> _events = new List<KoreographyEvent>();

        public string ID { get; set; }

        /// <summary>
        /// Adds the event after every event that starts at or before it.
        /// </summary>
        public void AddEvent(KoreographyEvent evt)
        {
            var index = _events.FindLastIndex(other => other.StartSample <= evt.StartSample);
            _events.Insert(index + 1, evt);
        }

        public List<KoreographyEvent> GetAllEvents()
        {
            return _events.ToList();
        }

        /// <summary>
        /// Adds to the list, in time order, the events that start between startSample and endSample (both included);
        /// returns how many it added.
        /// </summary>
        public int GetEventsInRange(int startSample, int endSample, List<KoreographyEvent> listToFill)
        {
            var found = _events.Where(evt => evt.StartSample >= startSample && evt.StartSample <= endSample).ToList();
            listToFill.AddRange(found);
            return found.Count;
        }
    }

    /// <summary>
    /// A moment of the song, at a sample of its clip.
    /// </summary>
    public class KoreographyEvent
    {
        public int StartSample { get; set; }
    }
}
