/*
 * Module shell view model. It gives ModuloBase the region manager, the ModuloObjetoRegion name,
 * ObjetoListaView's type name and a new ResolucaoBase.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.Objetos.Views;
using Prism.Regions;

namespace Otus.Modulo.Objetos.ViewModels
{
    public class ObjetosViewModel : ModuloBase
    {
        public ObjetosViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloObjetoRegion, typeof(ObjetoListaView).Name, new ResolucaoBase())
        { }
    }
}
