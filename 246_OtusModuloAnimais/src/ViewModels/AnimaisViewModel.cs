/*
 * Module view model that gives ModuloBase the region manager, the animal module region, the
 * AnimalListaView name and a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Animais.Views;
using Prism.Regions;

namespace Otus.Modulo.Animais.ViewModels
{
    public class AnimaisViewModel : ModuloBase
    {
        /// <summary>
        /// typeof(...).Name gives the bare class name without its namespace.
        /// </summary>
        public AnimaisViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloAnimaisRegion, typeof(AnimalListaView).Name, new ResolucaoBase())
        {
        }
    }

}
