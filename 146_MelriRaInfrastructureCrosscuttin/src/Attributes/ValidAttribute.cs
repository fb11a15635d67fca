/*
 * Validation attribute that succeeds only for a ViewModelValidationBase whose Valid is true; null
 * or any other type fails with an empty message.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes
{
    using System.ComponentModel.DataAnnotations;
    using Helper;

    public class ValidAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            value?.ToDo((ViewModelValidationBase validation) => ErrorMessage = validation.Error);
            return (value as ViewModelValidationBase)?.Valid == true ? ValidationResult.Success : new ValidationResult(string.Empty);
        }
    }
}
