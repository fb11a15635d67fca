/*
 * Passes the title "Outras Informações", its subtitle and the wrapped view model to
 * AbaAuxiliarViewModelBase; adds no behaviour of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class OutrasInformacoeAbaViewModel : AbaAuxiliarViewModelBase
    {
        public OutrasInformacoeAbaViewModel(IViewModelDtoBase viewModel)
            : base("Outras Informações", "Outras informações do CT-e", viewModel)
        {

        }
    }
}
