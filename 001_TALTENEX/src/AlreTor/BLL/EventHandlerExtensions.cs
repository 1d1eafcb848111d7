using System;

namespace AlreTor.BLL
{
    public static class EventHandlerExtensions
    {
        /// <summary>Calls the handlers, if any, with empty event data.</summary>
        public static void Raise(this EventHandler handler, object sender)
        {
            handler?.Invoke(sender, EventArgs.Empty);
        }

        public static void Raise(this EventHandler<EventArgs> handler, object sender)
        {
            handler?.Invoke(sender, EventArgs.Empty);
        }
    }
}
