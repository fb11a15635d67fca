/*
 * Module view model that passes the region manager, Regioes.ModuloRacasAnimaisRegion and the
 * RacaAnimalListaView name to ModuloBase, with a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Animais.Views.RacaAnimal;
using Prism.Regions;

namespace Otus.Modulo.Animais.ViewModels.RacaAnimal
{
    public class RacasAnimaisViewModel : ModuloBase
    {
        public RacasAnimaisViewModel(IRegionManager regionManager)
            : base (regionManager, Regioes.ModuloRacasAnimaisRegion, typeof (RacaAnimalListaView).Name, new ResolucaoBase())
        {
        }
    }
}
