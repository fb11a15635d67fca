using System;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    /// <summary>
    /// Raises an event when it has handlers; with none the call does nothing.
    /// </summary>
    public static class HelperEvent
    {
        public static void RaiseEvent(this EventHandler handler, object sender, EventArgs e)
        {
            handler?.Invoke(sender, e);
        }

        public static void RaiseEvent<T>(this EventHandler<T> handler, object sender, T e)
        {
            handler?.Invoke(sender, e);
        }
    }
}
