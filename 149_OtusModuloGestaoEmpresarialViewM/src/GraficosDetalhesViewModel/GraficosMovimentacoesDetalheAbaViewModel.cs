/*
 * Tab wrapper for the movements detail view. It passes AbaViewModelBase a fixed title and subtitle
 * together with the given view model, and has no logic of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel
{
    public class GraficosMovimentacoesDetalheAbaViewModel : AbaViewModelBase
    {
        #region Constructors

        public GraficosMovimentacoesDetalheAbaViewModel(IViewModelBase viewModel)
            : base("INFORMAÇÕES MOVIMENTAÇÕES", "Gráficos, filtros, resumo", viewModel)
        {
        }

        #endregion
    }
}
