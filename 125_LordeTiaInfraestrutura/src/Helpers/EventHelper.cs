using System;

namespace LordeTia.Infraestrutura.Helpers
{
    public static class EventHelper
    {
        /// <summary>
        /// Raises an event safely, will not throw an exception if the event is null
        /// </summary>
        /// <param name="handler">The event handler for this event</param>
        /// <param name="sender">The object this event was raised on (should always be self)</param>
        /// <param name="e">Event arguments for the event</param>
        public static void RaiseEvent(this EventHandler handler, object sender, EventArgs e)
        {
            // The null check means an event with no subscribers is skipped instead of throwing.
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Raises an event safely, will not throw an exception if the event is null
        /// </summary>
        /// <param name="handler">The event handler for this event</param>
        /// <param name="sender">The object this event was raised on (should always be self)</param>
        /// <param name="e">Event arguments for the event</param>
        public static void RaiseEvent<T>(this EventHandler<T> handler, object sender, T e) where T : EventArgs
        {
            // Generic form has the same rule: with no subscribers the call does nothing.
            if (handler != null)
                handler(sender, e);
        }
    }
}
