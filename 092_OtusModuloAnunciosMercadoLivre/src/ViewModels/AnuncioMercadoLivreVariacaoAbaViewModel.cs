/*
 * Exposes a given IViewModelDtoBase as an auxiliary tab captioned "Variações", giving
 * AbaAuxiliarViewModelBase its fixed texts and the view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreVariacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public AnuncioMercadoLivreVariacaoAbaViewModel(IViewModelDtoBase viewModel)
            : base("Variações", "Grade", viewModel)
        {
        }
    }
}
