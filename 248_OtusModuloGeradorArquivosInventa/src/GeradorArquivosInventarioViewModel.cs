/*
 * Module entry view model. It hands the base class the region manager, the module's region
 * constant, the ficha view's type name (taken via `typeof`, so it follows a class rename) and a
 * new `ResolucaoBase`.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GeradorArquivosInventario.Views;
using Prism.Regions;

namespace Otus.Modulo.GeradorArquivosInventario.ViewModels
{
    public class GeradorArquivosInventarioViewModel : ModuloBase
    {
        public GeradorArquivosInventarioViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloGeradorArquivosInventarioRegion, typeof(GeradorArquivoInventarioFichaView).Name, new ResolucaoBase())
        {
        }
    }
}
