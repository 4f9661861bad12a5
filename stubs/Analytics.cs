// Stand-in for the analytics service (UnityEngine.Analytics.Experimental): only the members the game calls, written
// from its callers. Plain: nothing is sent; each event is printed as "[Analytics] name key=value, key=value".
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics.Experimental
{
    /// <summary>
    /// The standard events and custom ones; a level name is printed first, as level_name.
    /// </summary>
    public static class AnalyticsEvent
    {
        public static void GameStart(IDictionary<string, object> eventData)
        {
            Send("game_start", null, eventData);
        }

        public static void GameOver(string levelName, IDictionary<string, object> eventData)
        {
            Send("game_over", levelName, eventData);
        }

        public static void LevelFail(string levelName, IDictionary<string, object> eventData)
        {
            Send("level_fail", levelName, eventData);
        }

        public static void Custom(string eventName, IDictionary<string, object> eventData)
        {
            Send(eventName, null, eventData);
        }

        private static void Send(string eventName, string levelName, IDictionary<string, object> eventData)
        {
            var parameters = eventData.Select(p => p.Key + "=" + System.Convert.ToString(p.Value, CultureInfo.InvariantCulture));
            if (levelName != null)
                parameters = new[] { "level_name=" + levelName }.Concat(parameters);
            Debug.Log("[Analytics] " + eventName + " " + string.Join(", ", parameters));
        }
    }
}
