/*
 * Passes the region constant, the ManifestacaoDestinatarioListaView type name and a new
 * ResolucaoTotalTrabalho to ModuloBase, then resets Resolucao both at construction and whenever
 * Original is called.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.ManifestacoesDestinatario.ViewModels
{
    public class ManifestacoesDestinatarioViewModel : ModuloBase
    {
        public ManifestacoesDestinatarioViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloManifestacoesDestinatarioRegion, typeof(Views.ManifestacaoDestinatarioListaView).Name, new ResolucaoTotalTrabalho())
        {
            Resolucao.Reset();
        }

        public override void Original()
        {
            Resolucao.Reset();
        }
    }
}
