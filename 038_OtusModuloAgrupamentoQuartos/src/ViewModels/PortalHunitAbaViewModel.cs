/*
 * Defines the auxiliary view model titled "Portal hunit", passing its fixed subtitle and the
 * parent view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class PortalHunitAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PortalHunitAbaViewModel(IViewModelDtoBase viewModel) : base(
            "Portal hunit",
            "Dias de disponibilidade...",
            viewModel)
        { }
    }
}
