/*
 * Passes a fixed title and description for an auxiliary output tab to its base, along with the
 * given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class SaidaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public SaidaAbaViewModel(IViewModelDtoBase viewModel)
            : base("SAÍDA", "Configurações de saída", viewModel)
        {
        }
    }
}
