/*
 * Module entry that uses ModuloBase to tie the module's region to the list view, named by its type
 * name. The work resolution object is reset on construction.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ManifestacoesDestinatarioCte.Views;
using Prism.Regions;

namespace Otus.Modulo.ManifestacoesDestinatarioCte.ViewModels
{
	public class ManifestacoesDestinatarioCteViewModel : ModuloBase
	{
		public ManifestacoesDestinatarioCteViewModel(IRegionManager regionManager)
			: base(regionManager, Regioes.ModuloManifestacoesDestinatarioCteRegion, typeof(ManifestacaoDestinatarioCteListaView).Name, new ResolucaoTotalTrabalho())
		{
			Resolucao.Reset();
		}

		public override void Original()
		{
			// Returning to the original state resets the resolution again, as the constructor
			// does.
			Resolucao.Reset();
		}
	}
}
