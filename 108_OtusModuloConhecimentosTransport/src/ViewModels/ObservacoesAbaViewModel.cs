/*
 * Passes the title "Observações", its subtitle and the wrapped view model to
 * AbaAuxiliarViewModelBase; adds no behaviour.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class ObservacoesAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ObservacoesAbaViewModel(IViewModelDtoBase viewModel)
            : base("Observações", "Fisco, transporte e adicionais", viewModel)
        {

        }
    }
}
