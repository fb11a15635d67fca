/*
 * Module view model that gives ModuloBase the Prism region manager, the module's region constant,
 * the view name "ConhecimentoTransporteEletronicoListaView" and a new ResolucaoBase, adding no
 * behaviour of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class ConhecimentosTransporteEletronicoViewModel : ModuloBase
    {
        #region Construtores

        public ConhecimentosTransporteEletronicoViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloConhecimentoTransporteEletronicoRegion, "ConhecimentoTransporteEletronicoListaView", new ResolucaoBase())
        {

        }

        #endregion Construtores

    }
}
