// Stand-in for DevExpress.XtraCharts.Series, its views and the chart legend (DevExpress.XtraCharts.v15.2):
// the data members and view that a series is given, held as set.
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public class Series : ISupportInitialize
    {
        public string Name { get; set; }
        public string ArgumentDataMember { get; set; }
        public string ValueDataMembersSerializable { get; set; }
        public DefaultBoolean LabelsVisibility { get; set; }
        public SeriesViewBase View { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public abstract class SeriesViewBase
    {
    }

    public class SplineAreaSeriesView : SeriesViewBase, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class Legend
    {
        public DefaultBoolean Visibility { get; set; }
    }
}
