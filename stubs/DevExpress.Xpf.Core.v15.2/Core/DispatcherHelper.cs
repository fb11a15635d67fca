// Stand-in for DevExpress.Xpf.Core.DispatcherHelper (DevExpress WPF 15.2): runs the work queued on the current
// thread's dispatcher, so that bindings and renders already posted take effect before the caller goes on.
using System;
using System.Windows;
using System.Windows.Threading;

namespace DevExpress.Xpf.Core
{
    public static class DispatcherHelper
    {
        /// <summary>Processes every dispatcher operation queued at a priority above ContextIdle.</summary>
        public static void DoEvents()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() => frame.Continue = false));
            Dispatcher.PushFrame(frame);
        }

        /// <summary>Updates the layout of the application's windows, then processes the queued operations.</summary>
        public static void UpdateLayoutAndDoEvents()
        {
            var application = Application.Current;
            if (application != null && application.Dispatcher.CheckAccess())
                foreach (Window window in application.Windows)
                    window.UpdateLayout();
            DoEvents();
        }
    }
}
