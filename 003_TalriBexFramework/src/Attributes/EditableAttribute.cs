/*
 * Parameterless marker attribute with no properties; only its presence on a target can be
 * detected.
 */
using System;

namespace TalriBex.Framework.Attributes
{
    public class EditableAttribute : Attribute
    {
        public EditableAttribute()
        {
        }
    }
}
