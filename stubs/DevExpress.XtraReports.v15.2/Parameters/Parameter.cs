// Stand-in for DevExpress.XtraReports.Parameters.Parameter and ParameterCollection
// (DevExpress.XtraReports.v15.2): a named report parameter holding its type and value as set.
using System;
using System.ComponentModel;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter : Component
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Type Type { get; set; } = typeof(string);
        public object Value { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class ParameterCollection : XRCollection<Parameter>
    {
    }
}
