/*
 * Module entry view model that gives ModuloBase the region manager, the Sped Fiscal region and the
 * ficha view's class name, which matches the name the module registered that view under for
 * navigation.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Forms;
using Prism.Regions;
using Otus.Modulo.GeradorArquivosSpedFiscal.Views;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class GeradorArquivosSpedFiscalViewModel : ModuloBase
    {
        #region Construtor
        public GeradorArquivosSpedFiscalViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloGeradorArquivosSpedFiscalRegion, typeof(GeradorArquivoSpedFiscalFichaView).Name, new ResolucaoBase())
        {
        }
        #endregion
    }
}
