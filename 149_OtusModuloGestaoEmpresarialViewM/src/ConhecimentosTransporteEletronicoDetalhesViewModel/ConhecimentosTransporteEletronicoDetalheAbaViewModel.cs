/*
 * Wraps a detail view model in a tab titled "CT-es" with a description line, passing both strings
 * and the model to AbaViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.ConhecimentosTransporteEletronicoDetalhesViewModel
{
    public class ConhecimentosTransporteEletronicoDetalheAbaViewModel : AbaViewModelBase
    {
        public ConhecimentosTransporteEletronicoDetalheAbaViewModel(IViewModelBase viewModel) :
            base("CT-es", "Lista de conhecimentos de transporte eletrônicos", viewModel)
        {
        }
    }
}
