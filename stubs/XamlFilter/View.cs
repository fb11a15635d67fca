// Stand-in for XamlFilter (not served): declares the XamlFilter.View namespace that 098's files import;
// they use no type of it, and a namespace exists only through a type, so this one is empty and internal.
namespace XamlFilter.View
{
    internal static class View
    {
    }
}
