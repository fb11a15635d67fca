/*
 * Auxiliary tab that hands its base the caption "Agendamentos", a subtitle and the wrapped view
 * model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels
{
    public class AgendamentoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public AgendamentoAbaViewModel(IViewModelDtoBase viewModel) : base("Agendamentos", "Datas e outras informações", viewModel)
        {
        }
    }
}
