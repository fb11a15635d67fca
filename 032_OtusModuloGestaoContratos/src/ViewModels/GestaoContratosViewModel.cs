/*
 * Module view model that gives its base the region manager, the contract module region, the list
 * view's class name and a new base resolution object.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Constant;
using Otus.Modulo.GestaoContratos.Views;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class GestaoContratosViewModel : ModuloBase
    {
        #region Construtores
        /// <summary>
        /// typeof(...).Name yields the unqualified class name, so renaming the list view class
        /// changes the value passed.
        /// </summary>
        public GestaoContratosViewModel(IRegionManager regionManager) :
            base(regionManager, Regioes.ModuloGestaoContratoRegion, typeof(GestaoContratoListaView).Name, new ResolucaoBase())
        {

        }
        #endregion
    }
}
