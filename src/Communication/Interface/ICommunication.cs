using System;
using Communication.Implementation.Communication;

namespace Communication.Interface
{
    /// <summary>
    /// The game's message bus: parts subscribe to event names and broadcast events by name.
    /// </summary>
    public interface ICommunication
    {
        void SubscribeToEvent<T>(string eventName, EventListener<T> listener) where T : EventArgs;

        void BroadcastEvent(string eventName, EventArgs args);
    }
}
