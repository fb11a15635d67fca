/*
 * Module view model that gives ModuloBase the Prism region manager, the region name
 * Regioes.ModuloTipoContratoRegion, the class name of TipoContratoListaView and a new
 * ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GestaoContratos.Views.TiposContrato;
using Prism.Regions;

namespace Otus.Modulo.GestaoContratos.ViewModels.TiposContrato
{
    public class TiposContratoViewModel : ModuloBase
    {
        public TiposContratoViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloTipoContratoRegion, typeof(TipoContratoListaView).Name, new ResolucaoBase())
        {
        }
    }
}
