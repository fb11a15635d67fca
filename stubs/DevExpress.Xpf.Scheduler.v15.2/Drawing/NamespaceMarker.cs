// Stand-in for the namespace DevExpress.Xpf.Scheduler.Drawing (DevExpress WPF 15.2). One of the suite's files imports
// it and uses none of its types, so this internal class only makes the namespace exist.
namespace DevExpress.Xpf.Scheduler.Drawing
{
    internal static class NamespaceMarker
    {
    }
}
