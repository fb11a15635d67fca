using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// Valid when the collection holds at least one item; null and other values are invalid.
    /// </summary>
    public class AnyAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            return value is IEnumerable itens && itens.Cast<object>().Any();
        }
    }
}
