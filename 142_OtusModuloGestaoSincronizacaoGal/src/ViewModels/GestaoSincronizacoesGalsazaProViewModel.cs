/*
 * Main module view model that binds the module's region to the record view by its registered
 * navigation name, using a ResolucaoBase instance.
 */
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GestaoSincronizacaoGalsazaPro.ViewModels
{
    public class GestaoSincronizacoesGalsazaProViewModel : ModuloBase
    {
        public GestaoSincronizacoesGalsazaProViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloGestaoSincronizacoesGalsazaProRegion, "GestaoSincronizacaoGalsazaProFichaView", new ResolucaoBase())
        {
        }
    }
}
