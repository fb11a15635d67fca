/*
 * Declares the main unit-of-measure tab and gives the base class its title, the subtitle "Dados
 * principais" and the principal view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.UnidadeMedida
{
    public class UnidadeMedidaAbaViewModel : AbaPrincipalViewModelBase
    {
        public UnidadeMedidaAbaViewModel(IViewModelPrincipal viewModel)
            : base("UNIDADE DE MEDIDA", "Dados principais", viewModel)
        {

        }
    }
}
