// Stand-in for the data pieces of DevExpress.XtraReports.v15.2 (namespace DevExpress.XtraReports.UI):
// bindings, summaries, group and sort fields, calculated fields, formatting rules and styles. Each keeps
// the data member, expression or condition as the code sets it; none is evaluated, since no report is
// laid out.
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    /// <summary>Binds a control property to a data member of a data source.</summary>
    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember)
            : this(propertyName, dataSource, dataMember, null)
        {
        }

        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            PropertyName = propertyName;
            DataSource = dataSource;
            DataMember = dataMember;
            FormatString = formatString;
        }

        public string PropertyName { get; }
        public object DataSource { get; }
        public string DataMember { get; }
        public string FormatString { get; set; }
    }

    public class XRSummary
    {
        public SummaryFunc Func { get; set; }
        public SummaryRunning Running { get; set; }
        public string FormatString { get; set; }
        public bool IgnoreNullValues { get; set; }
    }

    /// <summary>A data member that groups or sorts a band's records.</summary>
    public class GroupField
    {
        public GroupField(string fieldName, XRColumnSortOrder sortOrder)
        {
            FieldName = fieldName;
            SortOrder = sortOrder;
        }

        public string FieldName { get; set; }
        public XRColumnSortOrder SortOrder { get; set; }
    }

    public class CalculatedField : Component
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Expression { get; set; }
        public string DataMember { get; set; }
        public FieldType FieldType { get; set; }
    }

    public class FormattingRule : Component
    {
        public string Name { get; set; }
        public string Condition { get; set; }
        public string DataMember { get; set; }
        public Formatting Formatting { get; } = new Formatting();
    }

    /// <summary>The appearance a formatting rule applies when its condition holds.</summary>
    public class Formatting : XRControlStyle
    {
        public DefaultBoolean Visible { get; set; } = DefaultBoolean.Default;
    }

    public class XRControlStyle : BrickStyle
    {
        public string Name { get; set; }
    }
}
