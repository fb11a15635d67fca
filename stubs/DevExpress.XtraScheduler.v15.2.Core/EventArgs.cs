// Stand-in for the scheduler event arguments of DevExpress.XtraScheduler (DevExpress.XtraScheduler.v15.2.Core)
// that the suite's handlers read: a cancellable deletion, and the appointment before and after a resize, and
// the dragged appointment with the resource it was dropped on.
using System.ComponentModel;

namespace DevExpress.XtraScheduler
{
    public class PersistentObjectCancelEventArgs : CancelEventArgs
    {
    }

    public class AppointmentResizeEventArgs : System.EventArgs
    {
        public AppointmentResizeEventArgs(Appointment sourceAppointment, Appointment editedAppointment)
        {
            SourceAppointment = sourceAppointment;
            EditedAppointment = editedAppointment;
        }

        public Appointment SourceAppointment { get; }
        public Appointment EditedAppointment { get; }
    }

    public class AppointmentDragEventArgs : System.EventArgs
    {
        public AppointmentDragEventArgs(Appointment sourceAppointment, Resource hitResource)
        {
            SourceAppointment = sourceAppointment;
            HitResource = hitResource;
        }

        public Appointment SourceAppointment { get; }
        public Resource HitResource { get; }
    }
}
