/*
 * Declares an auxiliary transport tab with a fixed caption and subtitle, bound to the DTO view
 * model passed in.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Abas
{
    public class TransporteAbaViewModel : AbaAuxiliarViewModelBase
    {
        public TransporteAbaViewModel(IViewModelDtoBase viewModel)
            : base("TRANSPORTE", "Dados de transporte", viewModel)
        {
        }
    }
}
