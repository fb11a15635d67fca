/*
 * Main-data tab; it gives AbaPrincipalViewModelBase the heading "DADOS PRINCIPAIS", its caption,
 * and an IViewModelPrincipal rather than a DTO view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Cotacoes.ViewModels.Abas
{
    public class CotacaoPrincipalAbaViewModel : AbaPrincipalViewModelBase
    {
        public CotacaoPrincipalAbaViewModel(IViewModelPrincipal viewModel)
            : base("DADOS PRINCIPAIS", "Descrição, situação...", viewModel)
        { }
    }
}
