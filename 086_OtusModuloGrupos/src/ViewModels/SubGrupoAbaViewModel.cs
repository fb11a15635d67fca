/*
 * Auxiliary SUBGRUPO tab, titled 'Dados principais', over any IViewModelDtoBase; its behaviour
 * lives in AbaAuxiliarViewModelBase.
 */
namespace Otus.Modulo.Grupos.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    
    public class SubGrupoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public SubGrupoAbaViewModel(IViewModelDtoBase viewModel) : base("SUBGRUPO", "Dados principais", viewModel)
        {
        }
    }
}
