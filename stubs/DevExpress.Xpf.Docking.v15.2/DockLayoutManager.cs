// Stand-in for DevExpress.Xpf.Docking.DockLayoutManager (DevExpress WPF 15.2): the host of docked panels. The suite
// only places and names it, with no panels; docking them is a renderer's job.
using System.Windows.Controls;

namespace DevExpress.Xpf.Docking
{
    public class DockLayoutManager : Control
    {
    }
}
