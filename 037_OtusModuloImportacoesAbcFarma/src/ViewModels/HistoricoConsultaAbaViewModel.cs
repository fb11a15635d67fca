/*
 * A tab titled HISTÓRICO that wraps whatever view model it is given; the form passes it a
 * HistoricoConsultaViewModel.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ImportacoesAbcFarma.ViewModels
{
    public class HistoricoConsultaAbaViewModel : AbaViewModelBase
    {
        public HistoricoConsultaAbaViewModel(IViewModelBase viewModel)
            : base("HISTÓRICO", "Histórico de consultas", viewModel)
        { }
    }
}
