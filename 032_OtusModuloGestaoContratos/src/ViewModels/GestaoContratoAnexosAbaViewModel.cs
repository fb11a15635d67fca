/*
 * Passes the fixed strings "Anexos" and "Anexos do contrato" plus the supplied view model to its
 * base constructor, adding no behaviour of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class GestaoContratoAnexosAbaViewModel : AbaAuxiliarViewModelBase
    {
        public GestaoContratoAnexosAbaViewModel(IViewModelDtoBase viewModel) : base("Anexos", "Anexos do contrato", viewModel)
        {

        }
    }
}
