/*
 * Defines the single tab of an extra-information record by passing two fixed caption strings and
 * the owning view model to the shared tab base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.InformacoesExtras
{
    public class InformacaoExtraAbaViewModel : AbaPrincipalViewModelBase
    {
        public InformacaoExtraAbaViewModel(IViewModelPrincipal viewModel)
            : base("Inf. extra", "Etiqueta de balança", viewModel)
        {
        }
    }
}
