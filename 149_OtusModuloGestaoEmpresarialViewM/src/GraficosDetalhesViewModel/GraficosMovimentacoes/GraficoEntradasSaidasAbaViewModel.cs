/*
 * Wraps a given view model as a tab. It hands AbaViewModelBase a fixed title and subtitle for the
 * entries-and-exits chart and adds no behaviour of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosMovimentacoes
{
    public class GraficoEntradasSaidasAbaViewModel : AbaViewModelBase
    {
        #region Constructors

        public GraficoEntradasSaidasAbaViewModel(IViewModelBase viewModel)
            : base("ENTRADAS E SAÍDAS", "Gráficos de movimentações", viewModel)
        {
        }

        #endregion
    }
}
