/*
 * Gives the same outcome as the if-not-null variant in one expression: null or another type
 * passes, and a view model passes only when Valid is true.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes
{
    using System.ComponentModel.DataAnnotations;
    using Helper;

    public class ValidNotNullAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            value?.ToDo((ViewModelValidationBase validation) => ErrorMessage = validation.Error);
            var isValid = (value as ViewModelValidationBase);
            return isValid == null || isValid.Valid == true ? ValidationResult.Success : new ValidationResult(string.Empty);
        }
    }
}
