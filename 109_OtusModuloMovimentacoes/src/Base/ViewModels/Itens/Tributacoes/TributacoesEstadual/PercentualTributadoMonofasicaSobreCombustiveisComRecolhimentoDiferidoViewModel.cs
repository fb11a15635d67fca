/*
 * Keeps the AdRem rate, AdRem amount and taxed quantity together with PercentualDiferimento,
 * ValorIcmsOperacao and ValorDiferido for a PercentualTributadoViewModel entry. Each setter passes
 * SetProperty a callback that writes the value into the matching Dto field, linking edits to Dto
 * field by field. ProjectedAsViewModel loads all six from Dto, and AtualizarDto copies them into a
 * supplied PercentualDto. Each then calls PercentualTributadoViewModel for the inherited data. No
 * value is computed here: every amount only carries what was loaded or set.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoMonofasicaSobreCombustiveisComRecolhimentoDiferidoViewModel : PercentualTributadoViewModel
    {
        public PercentualTributadoMonofasicaSobreCombustiveisComRecolhimentoDiferidoViewModel(PercentualDto dto) : base(dto)
        {
        }

        public decimal PercentualAdRem
        {
            get { return GetProperty(() => PercentualAdRem); }
            set
            {
                SetProperty(() => PercentualAdRem, value,
                    () => Dto.PercentualAdRem = PercentualAdRem);
            }
        }

        public decimal ValorAdRem
        {
            get { return GetProperty(() => ValorAdRem); }
            set
            {
                SetProperty(() => ValorAdRem, value,
                    () => Dto.ValorAdRem = ValorAdRem);
            }
        }

        public decimal QuantidadeTributada
        {
            get { return GetProperty(() => QuantidadeTributada); }
            set
            {
                SetProperty(() => QuantidadeTributada, value, () => Dto.QuantidadeTributada = QuantidadeTributada);
            }
        }

        /// <summary>
        /// PercentualDiferimento, ValorIcmsOperacao and ValorDiferido form the deferral group. The
        /// Interestadual subclass does not copy them itself and relies on the overrides here.
        /// </summary>
        public decimal PercentualDiferimento
        {
            get { return GetProperty(() => PercentualDiferimento); }
            set
            {
                SetProperty(() => PercentualDiferimento, value,
                    () => Dto.PercentualDiferimento = PercentualDiferimento);
            }
        }

        public decimal ValorIcmsOperacao
        {
            get { return GetProperty(() => ValorIcmsOperacao); }
            set
            {
                SetProperty(() => ValorIcmsOperacao, value,
                    () => Dto.ValorIcmsOperacao = ValorIcmsOperacao);
            }
        }

        public decimal ValorDiferido
        {
            get { return GetProperty(() => ValorDiferido); }
            set
            {
                SetProperty(() => ValorDiferido, value,
                    () => Dto.ValorDiferido = ValorDiferido);
            }
        }
        /// <summary>
        /// Own six fields first, then the base loads the inherited ones from the same Dto.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PercentualAdRem = Dto.PercentualAdRem;
            ValorAdRem = Dto.ValorAdRem;
            QuantidadeTributada = Dto.QuantidadeTributada;
            PercentualDiferimento = Dto.PercentualDiferimento;
            ValorIcmsOperacao = Dto.ValorIcmsOperacao;
            ValorDiferido = Dto.ValorDiferido;
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// Returns with nothing written when dto is null or not a PercentualDto. Otherwise it
        /// writes the six fields and passes the same instance by ref to the base, which infers T as
        /// PercentualDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            if (percentualDto == null) return;
            percentualDto.PercentualAdRem = PercentualAdRem;
            percentualDto.ValorAdRem = ValorAdRem;
            percentualDto.QuantidadeTributada = QuantidadeTributada;
            percentualDto.PercentualDiferimento = PercentualDiferimento;
            percentualDto.ValorIcmsOperacao = ValorIcmsOperacao;
            percentualDto.ValorDiferido = ValorDiferido;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
