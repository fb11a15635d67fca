/*
 * Validation attribute that passes only values implementing IValidoAttribute whose Valido is true,
 * and takes the value's Error as ErrorMessage. Null and other types fail with an empty message.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class ValidoAttribute  : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value != null)
                value.ToDo<IValidoAttribute>(validation => this.ErrorMessage = validation.Error);

            return value as IValidoAttribute != null && (value as IValidoAttribute).Valido ?
                     ValidationResult.Success :
                     new ValidationResult(string.Empty);
        }
    }
}
