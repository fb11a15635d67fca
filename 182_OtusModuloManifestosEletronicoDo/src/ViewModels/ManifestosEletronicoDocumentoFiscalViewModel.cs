/*
 * Module entry view model that passes the region manager, the manifest module's region and the
 * list view name to ModuloBase with a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class ManifestosEletronicoDocumentoFiscalViewModel : ModuloBase
    {
        public ManifestosEletronicoDocumentoFiscalViewModel(IRegionManager regionManager) 
            : base(regionManager, Regioes.ModuloManifestoEletronicoDocumentoFiscalRegion, "ManifestoEletronicoDocumentoFiscalListaView", new ResolucaoBase())
        {

        }
    }
}
