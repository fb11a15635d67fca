// Stand-in for DevExpress.Xpf.Scheduler.SchedulerStorage, AppointmentStorage, labels, statuses, mappings and work
// days (DevExpress WPF 15.2). The storage holds the appointment labels and statuses, and the calendar (a renderer's
// job) raises AppointmentDeleting before it deletes an appointment; a label or status is an id with a name and a colour; a mapping names
// the properties of the bound objects that give each appointment field.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using DevExpress.XtraScheduler;

namespace DevExpress.Xpf.Scheduler
{
    public class SchedulerStorage : DependencyObject
    {
        public AppointmentStorage AppointmentStorage { get; } = new AppointmentStorage();

        EventHandler<PersistentObjectCancelEventArgs> appointmentDeleting;

        /// <summary>Raised by the calendar before it deletes an appointment; a handler that cancels keeps it.</summary>
        public event EventHandler<PersistentObjectCancelEventArgs> AppointmentDeleting
        {
            add { appointmentDeleting += value; }
            remove { appointmentDeleting -= value; }
        }
    }

    public class AppointmentStorage
    {
        public AppointmentLabelCollection Labels { get; } = new AppointmentLabelCollection();
        public AppointmentStatusCollection Statuses { get; } = new AppointmentStatusCollection();
    }

    public class AppointmentLabel
    {
        public object Id { get; set; }
        public string DisplayName { get; set; }
        public string MenuCaption { get; set; }
        public Brush Brush { get; set; }
    }

    public class AppointmentStatus
    {
        public object Id { get; set; }
        public string DisplayName { get; set; }
        public string MenuCaption { get; set; }
        public Brush Brush { get; set; }
    }

    public class AppointmentLabelCollection : ObservableCollection<AppointmentLabel>, IDisposable
    {
        /// <summary>Lets the labels go.</summary>
        public void Dispose() => Clear();

        /// <summary>A label for the collection's items; it is not added.</summary>
        public AppointmentLabel CreateNewLabel(object id, string displayName, string menuCaption, Color color) =>
            new AppointmentLabel { Id = id, DisplayName = displayName, MenuCaption = menuCaption, Brush = new SolidColorBrush(color) };

        public void AddRange(IEnumerable<AppointmentLabel> labels)
        {
            foreach (var label in labels)
                Add(label);
        }
    }

    public class AppointmentStatusCollection : ObservableCollection<AppointmentStatus>
    {
        /// <summary>A status for the collection's items; it is not added.</summary>
        public AppointmentStatus CreateNewStatus(object id, string displayName, string menuCaption, Color color) =>
            new AppointmentStatus { Id = id, DisplayName = displayName, MenuCaption = menuCaption, Brush = new SolidColorBrush(color) };
    }

    public class AppointmentMapping
    {
        public string AllDay { get; set; }
        public string AppointmentId { get; set; }
        public string Description { get; set; }
        public string End { get; set; }
        public string Label { get; set; }
        public string Location { get; set; }
        public string RecurrenceInfo { get; set; }
        public string ReminderInfo { get; set; }
        public string ResourceId { get; set; }
        public string Start { get; set; }
        public string Status { get; set; }
        public string Subject { get; set; }
        public string Type { get; set; }
    }

    [Flags]
    public enum WeekDays
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64
    }

    /// <summary>The working days; changes made between BeginUpdate and EndUpdate are announced once, at the end.</summary>
    public class WorkDaysCollection : ObservableCollection<WeekDays>
    {
        int updating;
        bool changed;

        public void BeginUpdate() => updating++;

        public void EndUpdate()
        {
            if (--updating == 0 && changed)
            {
                changed = false;
                base.OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(
                    System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
            }
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (updating > 0)
                changed = true;
            else
                base.OnCollectionChanged(e);
        }
    }
}
