// Stand-in for DevExpress.XtraReports.Parameters.Parameter and ParameterCollection
// (DevExpress.XtraReports.v15.2): a named report parameter holding the value that the code sets, and a
// report's parameters, looked up by name (null when the report has none of that name).
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter : Component
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ParameterCollection : XRCollection<Parameter>
    {
        public Parameter this[string name] => this.FirstOrDefault(parameter => parameter.Name == name);
    }
}
