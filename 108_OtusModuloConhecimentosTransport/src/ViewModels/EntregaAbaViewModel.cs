/*
 * Passes the title "Entrega", its subtitle and the wrapped view model to AbaAuxiliarViewModelBase;
 * adds no behaviour.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class EntregaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public EntregaAbaViewModel(IViewModelDtoBase viewModel)
            : base("Entrega", "Início, fim e retirada", viewModel)
        {

        }
    }
}
