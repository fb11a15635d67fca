// Stand-in for the views of the DevExpress WPF 15.2 scheduler (namespace DevExpress.Xpf.Scheduler): how many
// resources a view shows per page, its style and how it shows appointments; the timeline view adds its interval
// count, time scales and selection bar. The renderer reads these settings.
using System.Windows;
using DevExpress.XtraScheduler;

namespace DevExpress.Xpf.Scheduler
{
    public class SchedulerViewBase : FrameworkElement
    {
        public int ResourcesPerPage { get; set; }

        public AppointmentDisplayOptions AppointmentDisplayOptions { get; } = new AppointmentDisplayOptions();
    }

    public class TimelineView : SchedulerViewBase
    {
        public TimelineView()
        {
            Scales.Add(new TimeScaleYear());
            Scales.Add(new TimeScaleQuarter());
            Scales.Add(new TimeScaleMonth());
            Scales.Add(new TimeScaleWeek());
            Scales.Add(new TimeScaleDay());
            Scales.Add(new TimeScaleHour());
            Scales.Add(new TimeScale15Minutes());
        }

        public int IntervalCount { get; set; } = 1;

        public bool ShowMoreButtons { get; set; } = true;

        public SelectionBarOptions SelectionBar { get; } = new SelectionBarOptions();

        /// <summary>The rulers a timeline can show, from years down to quarters of an hour.</summary>
        public TimeScaleCollection Scales { get; } = new TimeScaleCollection();
    }

    public class AppointmentDisplayOptions
    {
        public bool AppointmentAutoHeight { get; set; } = true;
        public bool ShowRecurrence { get; set; } = true;
        public AppointmentTimeVisibility StartTimeVisibility { get; set; } = AppointmentTimeVisibility.Auto;
        public AppointmentTimeVisibility EndTimeVisibility { get; set; } = AppointmentTimeVisibility.Auto;
        public AppointmentSnapToCellsMode SnapToCellsMode { get; set; } = AppointmentSnapToCellsMode.Auto;
    }

    public class SelectionBarOptions
    {
        public bool Visible { get; set; } = true;
    }
}
