using System;

namespace MelriRa.Infrastructure.Crosscutting.Extensions
{
    /// <summary>
    /// Declares that a method never returns null (written as [return: NotNull]); it is a note for
    /// readers and analysers and checks nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.ReturnValue | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class NotNullAttribute : System.Attribute
    {
    }
}
