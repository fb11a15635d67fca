/*
 * Sets up an item's IBS/CBS situation with a PercentualCSTIBSCBSEntradaViewModel built from the
 * same ItemDto and the emission purpose given at construction.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Infrastructure.Crosscutting.Dto;

    public class IBSCBSEntradaViewModel : SituacaoTributariaReformaViewModel
    {
        #region Campos

        protected readonly CodigoDescricaoDto _finalidadeEmissao;

        #endregion

        #region Construtores

        public IBSCBSEntradaViewModel(ItemDto dto, CodigoDescricaoDto finalidade)
            : base(dto)
        {
            _finalidadeEmissao = finalidade;
        }

        #endregion
        
        #region Métodos

        public override void ProjectedAsViewModel()
        {
            // The base projection runs first, so the percentual view model set next replaces
            // whatever the base left there.
            base.ProjectedAsViewModel();
            PercentualViewModel = new PercentualCSTIBSCBSEntradaViewModel(Dto, _finalidadeEmissao);
            PercentualViewModel.ProjectedAsViewModel();
        }

        #endregion
    }
}
