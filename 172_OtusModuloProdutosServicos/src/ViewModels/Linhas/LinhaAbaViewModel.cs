/*
 * Main tab for a product line; it gives the base the fixed title "LINHA DE PRODUTO", the subtitle
 * "Dados principais" and the wrapped view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Linhas
{
    public class LinhaAbaViewModel : AbaPrincipalViewModelBase
    {
        public LinhaAbaViewModel(IViewModelPrincipal viewModel)
            : base("LINHA DE PRODUTO", "Dados principais", viewModel)
        {
        }
    }
}
