/*
 * Passes a fixed header and subheader, plus the wrapped view model, to the auxiliary tab base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Usuarios.ViewModels
{
    public class DigiWebAbaViewModel : AbaAuxiliarViewModelBase
    {
        public DigiWebAbaViewModel(IViewModelDtoBase viewModel) : base("Dashboard ZenriZo", "E-mail", viewModel)
        {
        }
    }
}
