/*
 * Module view model that hands the region manager, ModuloOrdemProducaoRegion, the
 * OrdemProducaoListaView name and a new ResolucaoBase to ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.OrdensProducao.Views;
using Prism.Regions;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class OrdensProducaoViewModel : ModuloBase
    {
        public OrdensProducaoViewModel(IRegionManager regionManager) :
            base(regionManager, Regioes.ModuloOrdemProducaoRegion, typeof(OrdemProducaoListaView).Name, new ResolucaoBase())
        {
        }
    }
}
