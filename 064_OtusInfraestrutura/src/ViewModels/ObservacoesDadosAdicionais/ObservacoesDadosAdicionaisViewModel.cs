/*
 * Module entry view model that hands the Prism region manager, the module's region name, the list
 * view's name and a new ResolucaoBase to ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Views.ObservacoesDadosAdicionais;
using Prism.Regions;

namespace Otus.Infraestrutura.ViewModels.ObservacoesDadosAdicionais
{
    public class ObservacoesDadosAdicionaisViewModel : ModuloBase
    {
        public ObservacoesDadosAdicionaisViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloObservacaoDadoAdicionalRegion, typeof(ObservacaoDadoAdicionalListaView).Name, new ResolucaoBase())
        { }
    }
}
