/*
 * Auxiliary tab view model that passes two fixed labels and the wrapped view model to
 * AbaAuxiliarViewModelBase and adds nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class ImpressaoContratoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ImpressaoContratoAbaViewModel(IViewModelDtoBase viewModel)
            : base("Impressão contrato", "Dados do contrato", viewModel)
        {

        }

     
    }
}
