/*
 * Registers the production schedules module: it gives ModuloBase the region manager, the module
 * region, the list view's type name and a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.ProgramacoesIndustria.ViewModels
{
    public class ProgramacoesIndustriaViewModel : ModuloBase
    {
        public ProgramacoesIndustriaViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloProgramacaoIndustriaRegion, typeof(Views.ProgramacaoIndustriaListaView).Name, new ResolucaoBase())
        {

        }
    }
}
