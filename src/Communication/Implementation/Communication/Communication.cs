using System;
using System.Collections.Generic;
using Communication.Interface;

namespace Communication.Implementation.Communication
{
    /// <summary>
    /// The game's message bus; a broadcast reaches every listener of its name, in the order in
    /// which they subscribed.
    /// </summary>
    public class Communication : ICommunication
    {
        private readonly Dictionary<string, IList<Action<EventArgs>>> _listeners =
            new Dictionary<string, IList<Action<EventArgs>>>();

        public void SubscribeToEvent<T>(string eventName, EventListener<T> listener) where T : EventArgs
        {
            if (!_listeners.ContainsKey(eventName))
            {
                _listeners[eventName] = new List<Action<EventArgs>>();
            }
            _listeners[eventName].Add(args => listener((T) args));
        }

        public void BroadcastEvent(string eventName, EventArgs args)
        {
            if (_listeners.ContainsKey(eventName))
            {
                foreach (var listener in _listeners[eventName])
                {
                    listener(args);
                }
            }
        }
    }
}
