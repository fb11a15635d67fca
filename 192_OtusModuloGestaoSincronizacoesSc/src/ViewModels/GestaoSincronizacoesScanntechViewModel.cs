/*
 * Module-level view model that uses ModuloBase to bind the Scanntech synchronization region to the
 * ficha view, named by its type, with a default ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GestaoSincronizacoesScanntech.Views;
using Prism.Regions;

namespace Otus.Modulo.GestaoSincronizacoesScanntech.ViewModels
{
	public class GestaoSincronizacoesScanntechViewModel : ModuloBase
	{
		public GestaoSincronizacoesScanntechViewModel(IRegionManager regionManager)
			: base(regionManager, Regioes.ModuloGestaoSincronizacoesScanntechRegion, nameof(GestaoSincronizacaoScanntechFichaView), new ResolucaoBase())
		{
		}
	}
}
