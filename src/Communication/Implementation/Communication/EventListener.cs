using System;

namespace Communication.Implementation.Communication
{
    /// <summary>
    /// A listener for the events of one name on the message bus.
    /// </summary>
    public delegate void EventListener<T>(T args) where T : EventArgs;
}
