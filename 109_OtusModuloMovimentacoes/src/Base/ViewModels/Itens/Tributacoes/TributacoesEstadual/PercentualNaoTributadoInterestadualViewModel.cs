/*
 * Adds two percentages, PercentualFundoCombatePobreza and PercentualInterno, to the non-taxed
 * interstate row on top of PercentualNaoTributadoViewModel. Neither setter copies its value into
 * Dto. ProjectedAsViewModel reads both from Dto before the base projection, and AtualizarDto
 * writes them back before delegating, so a Dto receives edits only through AtualizarDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualNaoTributadoInterestadualViewModel : PercentualNaoTributadoViewModel
    {
        #region construtor

        public PercentualNaoTributadoInterestadualViewModel(PercentualDto dto) : base(dto)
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
            base.ProjectedAsViewModel();

        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as PercentualDto;

            // When dto is not a PercentualDto, nothing is written at this level or in the base.
            if (dtoConvertido.IsNull()) return;

            dtoConvertido.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza;
            dtoConvertido.PercentualInterno = PercentualInterno;
            base.AtualizarDto(ref dtoConvertido);
        }

        #endregion
    }
}
