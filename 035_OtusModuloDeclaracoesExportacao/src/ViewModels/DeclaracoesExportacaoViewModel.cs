/*
 * Builds the export declarations module for Prism: it passes the region manager, this module's
 * region, the list view's type name and a new ResolucaoBase to ModuloBase.
 */
using Prism.Modularity;
using Prism.Regions;
using Otus.Modulo.DeclaracoesExportacao.Views;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.DeclaracoesExportacao.ViewModels
{
	public class DeclaracoesExportacaoViewModel : ModuloBase
	{
		public DeclaracoesExportacaoViewModel(IRegionManager regionManager)
			: base(regionManager, Regioes.ModuloDeclaracaoExportacaoRegion, typeof(DeclaracaoExportacaoListaView).Name, new ResolucaoBase())
		{
		}
	}
}
