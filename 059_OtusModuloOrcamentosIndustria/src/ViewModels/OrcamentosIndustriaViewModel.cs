/*
 * Module entry for quotes: it registers the module's region and "OrcamentoIndustriaListaView" as
 * its starting view with the base module class.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.OrcamentosIndustria.ViewModels {

    public class OrcamentosIndustriaViewModel : ModuloBase {
        public OrcamentosIndustriaViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloOrcamentoIndustriaRegion, "OrcamentoIndustriaListaView", new ResolucaoBase()) {
        }
    }
}
