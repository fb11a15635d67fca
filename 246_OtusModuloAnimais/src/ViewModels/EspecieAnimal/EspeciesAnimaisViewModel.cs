/*
 * Hands ModuloBase the region manager, the species region, the EspecieAnimalListaView name and a
 * new ResolucaoBase; typeof keeps the name in step with the class.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Animais.Views.EspecieAnimal;
using Prism.Regions;

namespace Otus.Modulo.Animais.ViewModels.EspecieAnimal
{
    public class EspeciesAnimaisViewModel : ModuloBase
    {
        public EspeciesAnimaisViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloEspeciesAnimaisRegion, typeof(EspecieAnimalListaView).Name, resolucao: new ResolucaoBase())
        {
        }
    }
}
