/*
 * Defines the financial tab, passing the fixed key "FINANCEIRO", the caption "Configurações
 * financeiras" and the wrapped view model to the tab base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class FinanceiroAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region Construtores
        
        public FinanceiroAbaViewModel(IViewModelDtoBase viewModel)            
            : base("FINANCEIRO", "Configurações financeiras", viewModel)
        {
        }
        #endregion
    }
}
