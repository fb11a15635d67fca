// Stand-in for NullGuard.AllowNullAttribute (NullGuard.Fody, not served): marks a member, parameter
// or return value that may hold null. Nothing is woven, so it is metadata only.
using System;

namespace NullGuard
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class AllowNullAttribute : Attribute
    {
    }
}
