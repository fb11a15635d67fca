// Stand-in for DevExpress.Xpf.RichEdit.Menu.RichEditMenuItem (DevExpress WPF 15.2): an item of the editor's context
// menu; its Command is the RichEditUICommand it runs.
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.RichEdit.Menu
{
    public class RichEditMenuItem : BarButtonItem
    {
    }
}
