/*
 * Entry view model for the module. It passes ModuloBase the region manager, the label module's
 * region and the label form view's type name, taken with typeof so a rename stays in step.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;
using Otus.Modulo.GeradorArquivosEtiquetas.Views;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GeradorArquivosEtiquetas.ViewModels
{
    public class GeradorArquivosEtiquetasViewModel : ModuloBase
    {
        public GeradorArquivosEtiquetasViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloGeradorArquivosEtiquetasRegion, (typeof(GeradorArquivoEtiquetasFichaView).Name), new ResolucaoBase()) { }
    }
}
