/*
 * Hands ModuloBase the region manager, the posologia region, the PosologiaListaView name via
 * typeof, and a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Animais.Views.Posologia;
using Prism.Regions;

namespace Otus.Modulo.Animais.ViewModels.Posologia
{
    public class PosologiasViewModel : ModuloBase
    {
        public PosologiasViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloPosologiaRegion, typeof(PosologiaListaView).Name, resolucao: new ResolucaoBase())
        {

        }
    }
}
