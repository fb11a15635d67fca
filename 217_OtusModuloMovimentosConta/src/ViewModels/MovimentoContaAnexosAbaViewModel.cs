/*
 * Defines the attachments tab by passing a fixed title, description and the owning view model to
 * AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.MovimentosConta.ViewModels
{
    public class MovimentoContaAnexosAbaViewModel : AbaAuxiliarViewModelBase
    {
        public MovimentoContaAnexosAbaViewModel(IViewModelDtoBase viewModel)
            : base("Anexos", "Anexos movimento conta", viewModel)
        { }
    }
}
