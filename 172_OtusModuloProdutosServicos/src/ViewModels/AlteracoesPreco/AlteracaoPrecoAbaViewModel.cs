/*
 * Defines the main "ALTERAÇÃO DE PREÇOS" tab, which wraps a principal view model in the base tab
 * type.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco
{
    public class AlteracaoPrecoAbaViewModel : AbaPrincipalViewModelBase
    {
        /// <summary>
        /// The title and subtitle are fixed. The wrapped view model is passed through to the base
        /// unchanged.
        /// </summary>
        public AlteracaoPrecoAbaViewModel(IViewModelPrincipal viewModel)
            : base("ALTERAÇÃO DE PREÇOS", "Percentual, tipo de operação...", viewModel)
        {
        }
    }
}
