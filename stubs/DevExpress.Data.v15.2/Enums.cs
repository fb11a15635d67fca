// Stand-in for the enumerations of DevExpress.Data.v15.2 (namespace DevExpress.Utils) that the suite's
// report and layout code sets: only the values that it names, plus the default where one is implied.
namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    public enum VertAlignment
    {
        Default,
        Center
    }

    public enum FormatType
    {
        None,
        Numeric,
        DateTime
    }
}
