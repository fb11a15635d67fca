/*
 * Parameterless marker attribute without properties, so code reading it can only test for its
 * presence.
 */
using System;

namespace TalriBex.Framework.Attributes
{
    public class IgnoreAttribute : Attribute
    {
        public IgnoreAttribute()
        {
        }
    }
}
