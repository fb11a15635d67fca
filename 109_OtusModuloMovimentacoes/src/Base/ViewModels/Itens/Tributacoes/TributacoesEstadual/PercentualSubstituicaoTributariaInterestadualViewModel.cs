/*
 * Extends the substitution-tax row with one more percentage, PercentualFundoCombatePobreza, loaded
 * from Dto before the base projection and written back before the base AtualizarDto. Its setter
 * has no callback, so a Dto receives edits only when AtualizarDto runs.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualSubstituicaoTributariaInterestadualViewModel : PercentualSubstituicaoTributariaViewModel
    {
        #region construtor

        public PercentualSubstituicaoTributariaInterestadualViewModel(PercentualDto dto) : base(dto)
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

            // A dto that is not a PercentualDto leaves every field untouched, including the base
            // class's.
            if (dtoConvertido.IsNull()) return;

            dtoConvertido.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza;
            base.AtualizarDto(ref dtoConvertido);
        }

        #endregion
    }
}
