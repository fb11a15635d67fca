/*
 * Shell view model for the physical-stock module, handing ModuloBase the module's region, the list
 * view name "EstoqueFisicoListaView" and a default resolution.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.EstoquesFisicos.ViewModels
{
    public class EstoquesFisicosViewModel : ModuloBase
    {
        public EstoquesFisicosViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloEstoqueFisicoRegion, "EstoqueFisicoListaView", new ResolucaoBase())
        {

        }
    }
}
