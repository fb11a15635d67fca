/*
 * Exposes a given IViewModelDtoBase as an auxiliary tab captioned "Imagens", delegating everything
 * else to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
	public class AnuncioMercadoLivreImagensAbaViewModel : AbaAuxiliarViewModelBase
	{
	    public AnuncioMercadoLivreImagensAbaViewModel(IViewModelDtoBase viewModel)
	        : base("Imagens", "Imagens", viewModel)
	    {
	    }
    }
}
