/*
 * Registers the module entry point for the ICMS-ST return file generator. The base class receives
 * the region manager, the module's region constant, the ficha view's type name as the view to
 * show, and a default resolution object.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GeradorArquivosDevolucaoIcmsStSimplesNacional.Views;
using Prism.Regions;

namespace Otus.Modulo.GeradorArquivosDevolucaoIcmsStSimplesNacional.ViewModels
{
    public class GeradorArquivosDevolucaoIcmsStSimplesNacionalViewModel : ModuloBase
    {
        #region Construtor 
        /// <summary>
        /// typeof(...).Name keeps the view name in step if the view class is renamed.
        /// </summary>
        public GeradorArquivosDevolucaoIcmsStSimplesNacionalViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloGeradorArquivosDevolucaoIcmsStSimplesNacionalRegion, typeof(GeradorArquivoDevolucaoIcmsStSimplesNacionalFichaView).Name, new ResolucaoBase())
        {
        }
        #endregion
    }
}
