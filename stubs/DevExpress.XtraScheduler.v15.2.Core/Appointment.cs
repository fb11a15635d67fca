// Stand-in for DevExpress.XtraScheduler.Appointment, Resource and TimeInterval
// (DevExpress.XtraScheduler.v15.2.Core): a scheduled item, a resource it belongs to and a span of time,
// holding what the scheduler and the code set.
using System;

namespace DevExpress.XtraScheduler
{
    public class Appointment
    {
        public object Id { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Location { get; set; }
    }

    public class Resource
    {
        public object Id { get; set; }
    }

    public class TimeInterval
    {
        public TimeInterval(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }
        public DateTime End { get; }
    }

    public enum AppointmentType
    {
        Normal
    }

    public enum AppointmentSnapToCellsMode
    {
        Auto,
        Never
    }

    public enum AppointmentTimeVisibility
    {
        Auto,
        Never
    }
}
