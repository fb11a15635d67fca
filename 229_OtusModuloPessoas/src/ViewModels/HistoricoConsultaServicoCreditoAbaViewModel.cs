/*
 * Tab wrapper that passes the fixed texts 'HISTÓRICO' and 'Histórico de consultas', plus the given
 * view model, to AbaViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels
{
    public class HistoricoConsultaServicoCreditoAbaViewModel : AbaViewModelBase
    {
        public HistoricoConsultaServicoCreditoAbaViewModel(IViewModelBase viewModel)
            : base("HISTÓRICO", "Histórico de consultas", viewModel)
        {
        }
    }
}
