/*
 * Carries either a success value or an error message, built through the Success and Failure
 * factories.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    /// <summary>
    /// As a struct, default(Result&lt;T&gt;) skips the constructor, which gives IsSuccess false and
    /// a null ErrorMessage rather than an empty one.
    /// </summary>
    public struct Result<T>
    {
        public bool IsSuccess { get; set; }

        public T Value { get; set; }

        public string ErrorMessage { get; set; }

        public bool IsFailure => !IsSuccess;

        private Result(bool isSuccess, T value, string error)
        {
            IsSuccess = isSuccess;
            Value = value;
            // Turns a null error into an empty string, so a Success result starts with an empty
            // message.
            ErrorMessage = error ?? string.Empty;
        }

        public static Result<T> Success(T value) => new Result<T>(true, value, null);
        public static Result<T> Failure(string errorMessage) => new Result<T>(false, default(T), errorMessage);

        public override string ToString() => IsSuccess ? $"Success: {Value}" : $"Failure: {ErrorMessage}";
    }
}
