/*
 * Registers the municipal tax module by passing its region constant and the list view's type name
 * to ModuloBase together with the region manager.
 */
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesMunicipais.ViewModels
{
    public class TributacoesMunicipaisViewModel : ModuloBase
    {
        public TributacoesMunicipaisViewModel(IRegionManager regionManager)
            : base(regionManager, Constant.Regioes.ModuloTributacoesMunicipais, typeof(Views.TributacaoMunicipalListaView).Name, new ResolucaoBase()) { }
    }
}
