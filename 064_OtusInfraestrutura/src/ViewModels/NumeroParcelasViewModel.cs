/*
 * Holds an installment count for validation-aware binding, clamped to at least one at
 * construction.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels
{
    public class NumeroParcelasViewModel : ViewModelValidationBase
    {
        public NumeroParcelasViewModel(int numeroParcelas)
        {
            // For example, 0 or -3 becomes 1; the setter applies no such floor.
            NumeroParcelas = numeroParcelas > 0 ? numeroParcelas : 1;
        }

        public int NumeroParcelas
        {
            get { return GetProperty(() => NumeroParcelas); }
            set { SetProperty(() => NumeroParcelas, value); }
        }
    }
}
