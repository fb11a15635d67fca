// Stand-in for NullGuard.NullGuardAttribute (NullGuard.Fody, not served): names which members of a
// class the weaver would guard. Nothing is woven; the attribute keeps its flags.
using System;

namespace NullGuard
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class NullGuardAttribute : Attribute
    {
        public NullGuardAttribute(ValidationFlags flags)
        {
            Flags = flags;
        }

        public ValidationFlags Flags { get; }
    }
}
