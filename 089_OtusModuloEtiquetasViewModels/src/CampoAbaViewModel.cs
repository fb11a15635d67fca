/*
 * Defines an auxiliary tab view model that passes the fixed key "CAMPOS", the caption "Campos da
 * etiqueta" and the owning view model to its base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Etiquetas.ViewModels
{
    public class CampoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public CampoAbaViewModel(IViewModelDtoBase viewModel) : base("CAMPOS", "Campos da etiqueta", viewModel)
        {
        }
    }
}
