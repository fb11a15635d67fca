// Stand-in for DevExpress.XtraPrinting.Native.Helper (DevExpress.Printing.v15.2.Core): the one helper
// that the suite calls, IsEmpty, true for a null or element-free sequence (a string is one).
using System.Collections;

namespace DevExpress.XtraPrinting.Native
{
    public static class Helper
    {
        public static bool IsEmpty(IEnumerable items)
        {
            return items == null || !items.GetEnumerator().MoveNext();
        }
    }
}
