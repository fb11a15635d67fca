/*
 * Configures the SNGPC module by passing the base class the Sngpcs module region, the
 * SngpcListaView type name and a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Sngpcs.Views;
using Prism.Regions;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class SngpcsViewModel : ModuloBase
    {
        public SngpcsViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloSngpcsRegion, typeof(SngpcListaView).Name, (IResolucao)new ResolucaoBase())
        {
        }
    }
}
