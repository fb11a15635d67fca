/*
 * Presents AtivacaoViewModel as a tab titled "ATIVAÇÃO", with the description "Ativar
 * equipamento".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Other.SatService.Modulo.Sat.ViewModels.Paineis
{

    public class AtivacaoAbaViewModel : AbaViewModelBase
    {
        public AtivacaoAbaViewModel(AtivacaoViewModel viewModel) : base("ATIVAÇÃO", "Ativar equipamento", viewModel)
        {
        }
    }

}
