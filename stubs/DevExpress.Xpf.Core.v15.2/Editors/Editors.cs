// Stand-in for the editors of DevExpress WPF 15.2 that the suite only places and names: DevExpress.Xpf.Editors
// CheckEdit, ListBoxEdit and DateNavigator. Their values live in BaseEdit.EditValue; drawing is a renderer's job.
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public class CheckEdit : BaseEdit
    {
    }

    public class ListBoxEdit : BaseEdit
    {
    }

    public class DateNavigator : Control
    {
    }
}
