/*
 * Defines the single tab of the production-phase form, with fixed captions and bound to the main
 * view model it is given.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.FasesProducao.ViewModels
{
    public class FaseProducaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public FaseProducaoAbaViewModel(IViewModelPrincipal viewModel)
            : base("Fase de produção", "Dados gerais", viewModel) { }
    }
}
