/*
 * Main GRUPO tab, titled 'Dados principais', wrapping the given main view model; all its behaviour
 * lives in AbaPrincipalViewModelBase.
 */
namespace Otus.Modulo.Grupos.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    
    public class GrupoAbaViewModel : AbaPrincipalViewModelBase
    {
        public GrupoAbaViewModel(IViewModelPrincipal viewModel) : base("GRUPO", "Dados principais", viewModel)
        {
        }
    }
}
