/*
 * Tab wrapper that passes the fixed texts 'CONSULTA DOCUMENTO' and 'Consultar serviço de crédito',
 * plus the given view model, to AbaViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels
{
    public class ConsultaServicoCreditoAbaViewModel : AbaViewModelBase
    {
        public ConsultaServicoCreditoAbaViewModel(IViewModelBase viewModel)
            : base("CONSULTA DOCUMENTO", "Consultar serviço de crédito", viewModel)
        {
        }
    }
}
