// Stand-in for DevExpress.XtraReports.UI.XRChart (DevExpress.XtraReports.v15.2): a report's chart control,
// holding its diagram, series, legend and data source as the designer code sets them; no chart is drawn.
using System.ComponentModel;
using DevExpress.XtraCharts;

namespace DevExpress.XtraReports.UI
{
    public class XRChart : XRControl, ISupportInitialize
    {
        public object DataSource { get; set; }
        public bool AutoLayout { get; set; }
        public Diagram Diagram { get; set; }
        public Legend Legend { get; } = new Legend();
        public Series[] SeriesSerializable { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
