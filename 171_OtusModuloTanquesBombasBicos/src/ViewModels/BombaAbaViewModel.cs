/*
 * Defines the auxiliary tab captioned "BOMBAS", passing its caption, subtitle and wrapped view
 * model to the base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class BombaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public BombaAbaViewModel(IViewModelDtoBase viewModel) : base("BOMBAS", "Dados das bombas e bicos", viewModel)
        {
        }
    }
}
