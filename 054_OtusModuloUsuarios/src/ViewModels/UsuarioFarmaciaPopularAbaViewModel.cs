/*
 * Passes a fixed header and subheader, plus the wrapped view model, to the auxiliary tab base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Usuarios.ViewModels
{
    public class UsuarioFarmaciaPopularAbaViewModel : AbaAuxiliarViewModelBase
    {
        public UsuarioFarmaciaPopularAbaViewModel(IViewModelDtoBase viewModel) : base("Farmácia Popular", "Identificação do usuário", viewModel)
        {
        }
    }
}
