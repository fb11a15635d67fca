// Stand-in for the Prism.Wpf.Region.Attributes namespace that three point-of-sale panels import for
// [PainelLocal]. Prism 6 has no such namespace and nothing in the suite reads the attribute: it only
// marks the panel class.
using System;

namespace Prism.Wpf.Region.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PainelLocalAttribute : Attribute
    {
    }
}
