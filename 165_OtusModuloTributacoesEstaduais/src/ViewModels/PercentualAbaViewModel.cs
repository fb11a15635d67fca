/*
 * Main tab descriptor titled "PERCENTUAL", with subtitle "CFOP, Origem mercadoria", bound to the
 * given principal view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class PercentualAbaViewModel : AbaPrincipalViewModelBase
    {
        public PercentualAbaViewModel(IViewModelPrincipal viewModel) : base("PERCENTUAL", "CFOP, Origem mercadoria", viewModel)
        {
        }
    }
}
