// Stand-in for the event relay (Plugins.AER.Scripts): only the members the game calls, written from its callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Plugins.AER.Scripts
{
    /// <summary>
    /// What a broadcast hands its handlers: who sent it and what it carries.
    /// </summary>
    public class AdvancedEventArgs
    {
        public AdvancedEventArgs(object eventSender, object eventArgs)
        {
            EventSender = eventSender;
            EventArgs = eventArgs;
        }

        public object EventSender { get; private set; }
        public object EventArgs { get; private set; }
    }

    /// <summary>
    /// Relays each broadcast to the handlers subscribed to its key, in the order they subscribed.
    /// </summary>
    public class AdvancedEventRelay
    {
        private static readonly AdvancedEventRelay _instance = new AdvancedEventRelay();
        private readonly Dictionary<string, Action<AdvancedEventArgs>> _handlers = new Dictionary<string, Action<AdvancedEventArgs>>();

        private AdvancedEventRelay()
        {
            EngineHost.Restarted += _handlers.Clear;
        }

        public static AdvancedEventRelay Instance
        {
            get { return _instance; }
        }

        public void SubscribeToEvent(string key, Action<AdvancedEventArgs> handler)
        {
            Action<AdvancedEventArgs> handlers;
            _handlers.TryGetValue(key, out handlers);
            _handlers[key] = handlers + handler;
        }

        public void BroadcastEvent(string key, object sender, object args)
        {
            Action<AdvancedEventArgs> handlers;
            if (_handlers.TryGetValue(key, out handlers))
                handlers(new AdvancedEventArgs(sender, args));
        }
    }
}
