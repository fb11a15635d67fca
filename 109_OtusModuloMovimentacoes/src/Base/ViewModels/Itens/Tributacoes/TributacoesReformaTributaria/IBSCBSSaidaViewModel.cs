/*
 * Sets up an item's IBS/CBS situation with a PercentualCSTIBSCBSSaidaViewModel built from the same
 * ItemDto and the emission purpose given at construction.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Infrastructure.Crosscutting.Dto;

    public class IBSCBSSaidaViewModel : SituacaoTributariaReformaViewModel
    {
        #region Campos

        protected readonly CodigoDescricaoDto _finalidadeEmissao;

        #endregion

        #region Construtores

        public IBSCBSSaidaViewModel(ItemDto dto, CodigoDescricaoDto finalidadeEmissao)
            : base(dto)
        {
            _finalidadeEmissao = finalidadeEmissao;
        }

        #endregion

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            // The base projection runs first, so the percentual view model set next replaces
            // whatever the base left there.
            base.ProjectedAsViewModel();
            PercentualViewModel = new PercentualCSTIBSCBSSaidaViewModel(Dto, _finalidadeEmissao);
            PercentualViewModel.ProjectedAsViewModel();
        }

        #endregion
    }
}
