/*
 * Main budget tab, titled "Cabeçalho" with subtitle "Dados principais", wrapping the principal
 * view model it is given.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.OrcamentosIndustria.ViewModels
{
    public class OrcamentoIndustriaAbaViewModel : AbaPrincipalViewModelBase
    {
        public OrcamentoIndustriaAbaViewModel(IViewModelPrincipal viewModel) : base("Cabeçalho", "Dados principais", viewModel)
        {
        }
    }
}
