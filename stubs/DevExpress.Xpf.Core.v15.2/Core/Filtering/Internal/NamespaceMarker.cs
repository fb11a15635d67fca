// Stand-in for the namespace DevExpress.Xpf.Core.Filtering.Internal (DevExpress WPF 15.2). One of the suite's files imports it and uses none of
// its types, so this internal class only makes the namespace exist.
namespace DevExpress.Xpf.Core.Filtering.Internal
{
    internal static class NamespaceMarker
    {
    }
}
