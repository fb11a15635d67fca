/*
 * Tab wrapper titled HISTÓRICO, with the caption Histórico de consultas, that hosts whichever view
 * model it is given.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ImportacoesGuiaDaFarmacia.ViewModels
{
    public class HistoricoConsultaAbaViewModel : AbaViewModelBase
    {
        public HistoricoConsultaAbaViewModel(IViewModelBase viewModel) : base("HISTÓRICO", "Histórico de consultas", viewModel)
        {
        }
    }
}
