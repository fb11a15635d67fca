/*
 * Wraps the given view model as an auxiliary tab, passing the captions "Meta geral" and "Total
 * alcançado" to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Metas.ViewModels
{
    public class MetaGeralAbaViewModel : AbaAuxiliarViewModelBase
    {
        public MetaGeralAbaViewModel(IViewModelDtoBase viewModel) : base("Meta geral", "Total alcançado", viewModel)
        {
            
        }
    }
}
