/*
 * Hands ModuloBase the region manager, the initial-module server region, the simple name of
 * ServicosFichaView and a new ResolucaoBase, and adds no behaviour of its own.
 */
namespace Servidor.Modulo.Inicial.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Constant;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Prism.Regions;
    using Servidor.Infra.ViewModels;
    using Servidor.Modulo.Inicial.Views;

    public class ServicosViewModel : ModuloBase
    {
        public ServicosViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloInicialServidorRegion, typeof(ServicosFichaView).Name, new ResolucaoBase())
        {
        }
    }
}
