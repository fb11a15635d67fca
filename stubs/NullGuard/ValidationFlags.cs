// Stand-in for NullGuard.ValidationFlags (NullGuard.Fody, not served): the flags that the code passes
// to [NullGuard(...)]. Nothing is woven, so they only record what the class asks for.
using System;

namespace NullGuard
{
    [Flags]
    public enum ValidationFlags
    {
        None = 0,
        Properties = 1,
        Arguments = 2,
        OutValues = 4,
        ReturnValues = 8,
        NonPublic = 16,
        DisableReturnNullable = 32,
        PublicProperties = Properties,
        NonPublicProperties = Properties | NonPublic,
        PropertiesOnly = Properties,
        ArgumentsAndProperties = Arguments | Properties,
        Returns = OutValues | ReturnValues,
        AllPublic = Properties | Arguments | OutValues | ReturnValues,
        All = AllPublic | NonPublic
    }
}
