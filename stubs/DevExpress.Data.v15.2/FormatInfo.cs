// Stand-in for DevExpress.Utils.FormatInfo (DevExpress.Data.v15.2): the format string and kind with which
// a value is shown, held as set.
namespace DevExpress.Utils
{
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
    }
}
