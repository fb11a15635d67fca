/*
 * Prism module view model that supplies the ModuloBase constructor with the region manager, the
 * movement-account region, the view name MovimentoContaListaView and a new ResolucaoBase, and adds
 * no behavior of its own.
 */
using Prism.Regions;

using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constant;

namespace Otus.Modulo.MovimentosConta.ViewModels
{
    public class MovimentosContaViewModel : ModuloBase
    {
        #region Construtor

        public MovimentosContaViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloMovimentoContaRegion, "MovimentoContaListaView",new ResolucaoBase())
        {

        }
       

        #endregion

    }
}
