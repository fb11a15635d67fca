/*
 * Defines the main tab of the room-grouping form by giving AbaPrincipalViewModelBase a fixed
 * title, a subtitle and the wrapped view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class AgrupamentoQuartoAbaViewModel : AbaPrincipalViewModelBase
    {
        public AgrupamentoQuartoAbaViewModel(IViewModelPrincipal viewModel) : base("INFORMAÇÕES GERAIS", "Dados principais", viewModel)
        {
        }
    }
}
