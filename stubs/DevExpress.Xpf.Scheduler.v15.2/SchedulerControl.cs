// Stand-in for DevExpress.Xpf.Scheduler.SchedulerControl (DevExpress WPF 15.2): the calendar control, holding its
// storage, its views (day, work week, week, full week, month, timeline), the working days, the selected time
// interval and the selected appointments. Drawing the calendar and selecting in it are a renderer's job.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraScheduler;

namespace DevExpress.Xpf.Scheduler
{
    public class SchedulerControl : Control
    {
        public static readonly DependencyProperty StorageProperty = DependencyProperty.Register(
            nameof(Storage), typeof(SchedulerStorage), typeof(SchedulerControl), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedIntervalProperty = DependencyProperty.Register(
            nameof(SelectedInterval), typeof(TimeInterval), typeof(SchedulerControl), new PropertyMetadata(null));

        public SchedulerControl()
        {
            Storage = new SchedulerStorage();
            SelectedInterval = new TimeInterval(DateTime.Today, DateTime.Today.AddDays(1));
        }

        public SchedulerStorage Storage
        {
            get { return (SchedulerStorage)GetValue(StorageProperty); }
            set { SetValue(StorageProperty, value); }
        }

        /// <summary>The span of time selected in the calendar; today's day until something else is selected.</summary>
        public TimeInterval SelectedInterval
        {
            get { return (TimeInterval)GetValue(SelectedIntervalProperty); }
            set { SetValue(SelectedIntervalProperty, value); }
        }

        public ObservableCollection<Appointment> SelectedAppointments { get; } = new ObservableCollection<Appointment>();

        public WorkDaysCollection WorkDays { get; } = new WorkDaysCollection();

        public SchedulerViewBase DayView { get; } = new SchedulerViewBase();
        public SchedulerViewBase WorkWeekView { get; } = new SchedulerViewBase();
        public SchedulerViewBase WeekView { get; } = new SchedulerViewBase();
        public SchedulerViewBase FullWeekView { get; } = new SchedulerViewBase();
        public SchedulerViewBase MonthView { get; } = new SchedulerViewBase();
        public TimelineView TimelineView { get; } = new TimelineView();

        /// <summary>Runs when a derived control hooks it to Loaded; the base has nothing to set up.</summary>
        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
