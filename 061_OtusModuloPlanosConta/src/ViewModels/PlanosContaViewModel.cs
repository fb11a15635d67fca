/*
 * Module shell view model that passes to ModuloBase the region manager, the plan-of-accounts
 * module region, PlanoContaListaView's type name and a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using Otus.Modulo.PlanosConta.Views;

namespace Otus.Modulo.PlanosConta.ViewModels
{
    public class PlanosContaViewModel : ModuloBase
    {
        #region construtores

        public PlanosContaViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloPlanosContaRegion, typeof(PlanoContaListaView).Name, new ResolucaoBase())
        {
        }

        #endregion
    }
}
