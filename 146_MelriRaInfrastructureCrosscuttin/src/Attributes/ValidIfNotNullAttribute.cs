/*
 * Validation attribute that lets null and other types pass, and fails a ViewModelValidationBase
 * only when its Valid is not true.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes
{
    using System.ComponentModel.DataAnnotations;
    using Helper;

    public class ValidIfNotNullAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            value?.ToDo((ViewModelValidationBase validation) => ErrorMessage = validation.Error);
            var isValid = (value as ViewModelValidationBase);
            // A failed cast, whether from null or from another type, counts as success.
            if (isValid == null)
                return ValidationResult.Success;
            return isValid.Valid == true ? ValidationResult.Success : new ValidationResult(string.Empty);
        }
    }
}
