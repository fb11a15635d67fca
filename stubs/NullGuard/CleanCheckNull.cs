// Stand-in for NullGuard.CleanCheckNull, the check that the code calls by hand in property setters in
// place of a woven one (NullGuard.Fody, not served): it refuses a null value.
using System;

namespace NullGuard
{
    public static class CleanCheckNull
    {
        public static void ThrowIfPropertyIsNull(object value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of a property to null.");
        }
    }
}
