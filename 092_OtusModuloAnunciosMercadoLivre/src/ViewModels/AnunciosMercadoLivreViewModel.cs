/*
 * Module entry that, through ModuloBase and the given Prism region manager, places
 * "AnuncioMercadoLivreListaView" in the Mercado Livre listing region.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Constant;
using Prism.Regions;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnunciosMercadoLivreViewModel : ModuloBase
    {
        public AnunciosMercadoLivreViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloAnuncioMercadoLivreRegion, "AnuncioMercadoLivreListaView", new ResolucaoBase()) { }
    }
}
