/*
 * Declares the header tab as a main tab with a fixed caption and subtitle, bound to the principal
 * view model it is given.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Abas
{
    public class CabecalhoAbaViewModel : AbaPrincipalViewModelBase
    {
        public CabecalhoAbaViewModel(IViewModelPrincipal viewModel)
            : base("CABEÇALHO", "Cabeçalho da movimentação", viewModel)
        {
        }
    }
}
