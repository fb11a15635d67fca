/*
 * Module entry for labels: it registers with Prism's region manager under the label module region,
 * passing the name of the label print form view and a ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using IResolucao = MelriRa.Infrastructure.Crosscutting.Interfaces.IResolucao;

namespace Otus.Modulo.Etiquetas.ViewModels {
    public class EtiquetasViewModel : ModuloBase {
        public EtiquetasViewModel(IRegionManager regionManager) : base(regionManager, MelriRa.Infrastructure.Crosscutting.Constant.Regioes.ModuloEtiquetaRegion,
            typeof(Views.EtiquetasImpressao.EtiquetaImpressaoFichaView).Name,new ResolucaoBase()) {
        }
    }
}
