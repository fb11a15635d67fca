/*
 * Exposes a given IViewModelDtoBase as an auxiliary tab captioned "Garantia", passing its fixed
 * texts and the view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreGarantiaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public AnuncioMercadoLivreGarantiaAbaViewModel(IViewModelDtoBase viewModel)
            : base("Garantia", "Informações sobre a garantia", viewModel)
        {
        }
    }
}
