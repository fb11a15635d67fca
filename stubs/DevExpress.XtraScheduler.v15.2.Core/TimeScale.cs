// Stand-in for the time scales of DevExpress.XtraScheduler (DevExpress.XtraScheduler.v15.2.Core): the
// rulers of a timeline view, each with the display format the suite gives it.
using System.Collections.ObjectModel;

namespace DevExpress.XtraScheduler
{
    public abstract class TimeScale
    {
        public string DisplayFormat { get; set; }
    }

    public class TimeScaleYear : TimeScale
    {
    }

    public class TimeScaleQuarter : TimeScale
    {
    }

    public class TimeScaleMonth : TimeScale
    {
    }

    public class TimeScaleWeek : TimeScale
    {
    }

    public class TimeScaleDay : TimeScale
    {
    }

    public class TimeScaleHour : TimeScale
    {
    }

    public class TimeScale15Minutes : TimeScale
    {
    }

    public class TimeScaleCollection : Collection<TimeScale>
    {
    }
}
