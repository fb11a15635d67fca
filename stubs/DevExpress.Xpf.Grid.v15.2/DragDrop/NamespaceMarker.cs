// Stand-in for the namespace DevExpress.Xpf.Grid.DragDrop (DevExpress WPF 15.2). Three of the suite's files import
// it and use none of its types, so this internal class only makes the namespace exist.
namespace DevExpress.Xpf.Grid.DragDrop
{
    internal static class NamespaceMarker
    {
    }
}
