/*
 * Vehicle tab: passes a fixed title, subtitle and parent view model to the tab base and adds
 * nothing.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class VeiculoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public VeiculoAbaViewModel(IViewModelDtoBase viewModel)
            : base("Veículo", "Veículo e condutores", viewModel)
        {
        }
    }
}
