// Stand-in for DevExpress.Mvvm.DataAnnotations (DevExpress MVVM 15.2). Five of the suite's files import this
// namespace but use none of its attributes, so this attribute only holds the namespace and nothing reads it.
using System;

namespace DevExpress.Mvvm.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class POCOViewModelAttribute : Attribute
    {
    }
}
