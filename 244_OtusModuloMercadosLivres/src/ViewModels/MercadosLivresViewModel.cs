/*
 * Entry view model for the module: it hands ModuloBase the region manager, the module's region
 * constant and the navigation name of MercadoLivreView, plus a new ResolucaoBase.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Extensions;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.MercadosLivres.Views;
using Prism.Regions;

namespace Otus.Modulo.MercadosLivres.ViewModels
{
    public class MercadosLivresViewModel : ModuloBase
    {
        /// <summary>
        /// nameof gives the same key that Prism's RegisterTypeForNavigation uses by default, so the
        /// view name stays in step with its registration.
        /// </summary>
        public MercadosLivresViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloMercadoLivreRegion, nameof(MercadoLivreView), new ResolucaoBase())
        {
        }
    }
}
