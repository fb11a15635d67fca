/*
 * Tab wrapper for the payables and receivables detail view. It passes AbaViewModelBase a fixed
 * title and subtitle together with the given view model, and adds nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel
{
    public class GraficosPagamentosRecebimentosDetalhesAbaViewModel : AbaViewModelBase
    {
        #region Constructors

        public GraficosPagamentosRecebimentosDetalhesAbaViewModel(IViewModelBase viewModel)
            : base("INFORMAÇÕES PAGAR E RECEBER", "Gráficos, filtros, resumo", viewModel)
        {
        }

        #endregion
    }
}
