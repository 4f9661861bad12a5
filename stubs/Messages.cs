// Stand-in for the message bus (com.ootii.Messages): only the members the game calls, written from its callers.
// Delayed messages are delivered on the host's frames (EngineHost.FrameUpdate).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.ootii.Messages
{
    public delegate void MessageHandler(IMessage message);

    /// <summary>
    /// How a recipient object is matched with a listener's owner: by name or by instance id.
    /// </summary>
    public enum EnumMessageRecipientType
    {
        NAME,
        INSTANCEID
    }

    /// <summary>
    /// A message: its type, its sender, its recipient (null when it is addressed to no one) and its data.
    /// </summary>
    public interface IMessage
    {
        string Type { get; }
        object Sender { get; }
        object Recipient { get; }
        object Data { get; }
    }

    /// <summary>
    /// Sends messages to the listeners of their type, at once or after a delay in seconds. A listener added with an
    /// owner hears only the messages addressed to that owner; a listener without one hears the unaddressed messages.
    /// </summary>
    public static class MessageDispatcher
    {
        private class Message : IMessage
        {
            public string Type { get; set; }
            public object Sender { get; set; }
            public object Recipient { get; set; }
            public object Data { get; set; }
            public float Delay;
        }

        private class Listener
        {
            public Object Owner;
            public string Type;
            public MessageHandler Handler;
        }

        private static readonly List<Listener> _listeners = new List<Listener>();
        private static readonly List<Message> _delayedMessages = new List<Message>();

        static MessageDispatcher()
        {
            EngineHost.FrameUpdate += DeliverDelayedMessages;
            EngineHost.Restarted += () =>
            {
                _listeners.Clear();
                _delayedMessages.Clear();
            };
        }

        public static EnumMessageRecipientType RecipientType { get; set; }

        public static void AddListener(string messageType, MessageHandler handler)
        {
            AddListener(null, messageType, handler);
        }

        public static void AddListener(Object owner, string messageType, MessageHandler handler)
        {
            _listeners.Add(new Listener { Owner = owner, Type = messageType, Handler = handler });
        }

        public static void SendMessage(string messageType)
        {
            SendMessage(null, null, messageType, null, 0f);
        }

        public static void SendMessage(string messageType, float delay)
        {
            SendMessage(null, null, messageType, null, delay);
        }

        /// <summary>
        /// The recipient is an object, or its name or instance id (as RecipientType says).
        /// </summary>
        public static void SendMessage(object sender, object recipient, string messageType, object data, float delay)
        {
            var message = new Message { Type = messageType, Sender = sender, Recipient = recipient, Data = data, Delay = delay };
            if (delay > 0)
                _delayedMessages.Add(message);
            else
                Deliver(message);
        }

        private static void DeliverDelayedMessages()
        {
            foreach (var message in _delayedMessages.ToList())
            {
                message.Delay -= Time.deltaTime;
                if (message.Delay > 0)
                    continue;
                _delayedMessages.Remove(message);
                Deliver(message);
            }
        }

        private static void Deliver(Message message)
        {
            foreach (var listener in _listeners.Where(l => l.Type == message.Type && Hears(l.Owner, message.Recipient)).ToList())
                listener.Handler(message);
        }

        private static bool Hears(Object owner, object recipient)
        {
            return ReferenceEquals(owner, null) ? recipient == null : Equals(Key(recipient), Key(owner));
        }

        /// <summary>
        /// The object's name or instance id, as RecipientType says; a name or id given as such stays as it is.
        /// </summary>
        private static object Key(object recipient)
        {
            var target = recipient as Object;
            if (ReferenceEquals(target, null))
                return recipient;
            return RecipientType == EnumMessageRecipientType.NAME ? (object)target.name : target.GetInstanceID();
        }
    }
}
