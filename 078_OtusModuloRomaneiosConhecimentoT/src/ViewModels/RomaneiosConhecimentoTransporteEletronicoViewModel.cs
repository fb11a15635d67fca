/*
 * Module view model that passes the Prism region manager, a module region constant, the list
 * view's class name and a new ResolucaoBase to ModuloBase, adding no behaviour of its own.
 */
namespace Otus.Modulo.RomaneiosConhecimentoTransporteEletronico.ViewModels
{
    using System.Windows;
    using MelriRa.Infrastructure.Crosscutting.Constant;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Otus.Modulo.RomaneiosConhecimentoTransporteEletronico.Views;
    using Prism.Regions;
    using Infraestrutura.ViewModels;
    using MelriRa.Infrastructure.Crosscutting.Managers;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using Microsoft.Practices.Unity;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class RomaneiosConhecimentoTransporteEletronicoViewModel : ModuloBase
    {
        /// <summary>
        /// typeof(...).Name gives the list view's class name as text, so renaming that class keeps
        /// this argument in step.
        /// </summary>
        public RomaneiosConhecimentoTransporteEletronicoViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloRomaneioConhecimentoTransporteEletronicoRegion, typeof(RomaneioConhecimentoTransporteEletronicoListaView).Name, new ResolucaoBase())
        {
        }
    }
}
