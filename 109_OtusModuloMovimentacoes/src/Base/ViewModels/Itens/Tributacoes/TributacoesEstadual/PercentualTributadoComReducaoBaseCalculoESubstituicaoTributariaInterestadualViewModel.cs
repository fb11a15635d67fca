/*
 * Adds PercentualFundoCombatePobreza to the reduced-base-with-substitution-tax row for interstate
 * use. The value is read from Dto before the base projection and written back before the base
 * AtualizarDto. Since the setter has no callback, edits reach a Dto only through AtualizarDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaInterestadualViewModel : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaViewModel
    {
        #region construtor

        public PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        #endregion

        #region propriedades

        public decimal PercentualFundoCombatePobreza
        {
            get { return GetProperty(() => PercentualFundoCombatePobreza); }
            set { SetProperty(() => PercentualFundoCombatePobreza, value); }
        }
        #endregion

        #region metodos

        public override void ProjectedAsViewModel()
        {
            PercentualFundoCombatePobreza = Dto.PercentualFundoCombatePobreza;
            base.ProjectedAsViewModel();

        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as PercentualDto;

            // Returns before any write, including the base class's, when dto is not a
            // PercentualDto.
            if (dtoConvertido.IsNull()) return;

            dtoConvertido.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza;
            base.AtualizarDto(ref dtoConvertido);
        }

        #endregion
    }
}
