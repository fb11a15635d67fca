/*
 * Module entry view model. It gives the base the region manager, the module's region and the name
 * of EncargoSocialFichaView, the view EncargoSocialModulo registers under that name.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.EncargosSocial.Views;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.EncargosSocial.ViewModels
{
    public class EncargosSocialViewModel : ModuloBase
    {
        #region Public Constructors

        public EncargosSocialViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloEncargosSocialRegion, nameof(EncargoSocialFichaView), new ResolucaoBase())
        {
        }

        #endregion Public Constructors
    }
}
