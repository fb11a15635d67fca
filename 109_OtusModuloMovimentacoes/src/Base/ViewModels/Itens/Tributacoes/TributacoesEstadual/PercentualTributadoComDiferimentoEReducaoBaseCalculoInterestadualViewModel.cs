/*
 * Adds the poverty-fund and internal percentages to the deferral-with-reduced-base row for
 * interstate use. Loading and saving are chained: each level copies its own fields and then calls
 * its base. So ProjectedAsViewModel here runs before the deferral level, which runs before the
 * reduced-base level that builds the motive combos.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoComDiferimentoEReducaoBaseCalculoInterestadualViewModel : PercentualTributadoComDiferimentoEReducaoBaseCalculoViewModel
    {
        #region construtor

        public PercentualTributadoComDiferimentoEReducaoBaseCalculoInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        #endregion

        #region propriedades

        public decimal PercentualFundoCombatePobreza
        {
            get { return GetProperty(() => PercentualFundoCombatePobreza); }
            set { SetProperty(() => PercentualFundoCombatePobreza, value); }
        }

        public decimal PercentualInterno
        {
            get { return GetProperty(() => PercentualInterno); }
            set { SetProperty(() => PercentualInterno, value); }
        }

        #endregion

        #region metodos

        public override void ProjectedAsViewModel()
        {
            PercentualFundoCombatePobreza = Dto.PercentualFundoCombatePobreza;
            PercentualInterno = Dto.PercentualInterno;
            // The base projection also reads TipoBaseCalculoDiferimento, and the base AtualizarDto
            // writes it again, from the same source each time.
            TipoBaseCalculoDiferimento = Dto.TipoBaseCalculoDiferimento;
            base.ProjectedAsViewModel();

        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as PercentualDto;

            if (dtoConvertido.IsNull()) return;

            dtoConvertido.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza;
            dtoConvertido.PercentualInterno = PercentualInterno;
            dtoConvertido.TipoBaseCalculoDiferimento = TipoBaseCalculoDiferimento;
            base.AtualizarDto(ref dtoConvertido);
        }

        #endregion
    }
}
