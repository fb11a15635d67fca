/*
 * Module shell view model that hands ModuloBase the region manager, this module's region, the
 * record view's type name as the view to place there, and a new ResolucaoBase.
 */
namespace Otus.Modulo.AtualizacoesGrupoComplementos.ViewModels
{
    using Otus.Infraestrutura.ViewModels;
    using Otus.Modulo.AtualizacoesGrupoComplementos.Views;

    using MelriRa.Infrastructure.Crosscutting.Constant;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    using Prism.Regions;

    public class AtualizacoesGrupoComplementoViewModel : ModuloBase
    {

        #region Construtor

        public AtualizacoesGrupoComplementoViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloAtualizacoesGrupoComplementoRegion, typeof(AtualizacaoGrupoComplementoFichaView).Name, new ResolucaoBase())
        { }

        #endregion

    }
}
