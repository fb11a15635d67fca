/*
 * Exposes a given IViewModelDtoBase as an auxiliary tab captioned "Tabela de medidas", passing its
 * fixed texts and the view model to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
	public class AnuncioMercadoLivreTabelaMedidasAbaViewModel : AbaAuxiliarViewModelBase
	{
	    public AnuncioMercadoLivreTabelaMedidasAbaViewModel(IViewModelDtoBase viewModel)
	        : base("Tabela de medidas", "Criar no Mercado Livre", viewModel)
	    {
	    }
    }
}
