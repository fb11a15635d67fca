// Stand-in for DevExpress.Xpf.Core.DXGridDataController (DevExpress WPF 15.2): holds the switch that turns off
// the grids' check that their data is changed from the thread that owns them. The grid stand-ins make no such
// check, so the switch is only kept.
namespace DevExpress.Xpf.Core
{
    public static class DXGridDataController
    {
        public static bool DisableThreadingProblemsDetection { get; set; }
    }
}
