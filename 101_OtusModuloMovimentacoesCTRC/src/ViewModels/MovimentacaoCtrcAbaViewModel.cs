/*
 * Defines the CTRC tab of a main screen, handing the base the title "CTRC", the caption "Dados
 * principais" and the owning principal view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.MovimentacoesCTRC.ViewModels
{
    public class MovimentacaoCtrcAbaViewModel : AbaPrincipalViewModelBase
    {
        public MovimentacaoCtrcAbaViewModel(IViewModelPrincipal viewModel)
            : base("CTRC", "Dados principais", viewModel)
        {
        }                
    }
}
