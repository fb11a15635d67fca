/*
 * Adds one value, the fund-against-poverty percentage, to the inherited percentage view model.
 * ProjectedAsViewModel copies it from the DTO and AtualizarDto copies it back into a
 * PercentualDto. Both then hand the remaining fields to the base class.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    #region Using

    using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    #endregion Using

    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoInterestadualViewModel : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoViewModel
    {
        public PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        public decimal PercentualFundoCombatePobreza
        {
            get { return GetProperty(() => PercentualFundoCombatePobreza); }
            set { SetProperty(() => PercentualFundoCombatePobreza, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // The value is read from base.Dto before the base projection runs, and the base
            // projection then handles the inherited fields.
            this.PercentualFundoCombatePobreza = base.Dto.PercentualFundoCombatePobreza;
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any dto that is not a PercentualDto, null included, returns early, so neither this
            // field nor the inherited ones are written.
            if (HelperObject.IsNull(dto as PercentualDto)) return;
            PercentualDto percentualDto = (PercentualDto)(object)dto;

            percentualDto.PercentualFundoCombatePobreza = this.PercentualFundoCombatePobreza;

            base.AtualizarDto(ref percentualDto);
        }
    }
}
