/*
 * Auxiliary tab that wraps the given view model under a fixed caption and description passed to
 * the base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class IndustriaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public IndustriaAbaViewModel(IViewModelDtoBase viewModel)
            : base("INDÚSTRIA", "Configurações da indústria", viewModel)
        {
        }
    }
}
