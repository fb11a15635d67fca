/*
 * Interestadual variant of
 * PercentualTributadoMonofasicaSobreCombustiveisComRecolhimentoDiferidoViewModel. It copies
 * PercentualAdRem, ValorAdRem and QuantidadeTributada in both directions, each of which its base
 * also copies, then calls that base.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoMonofasicaSobreCombustiveisComRecolhimentoDiferidoInterestadualViewModel : PercentualTributadoMonofasicaSobreCombustiveisComRecolhimentoDiferidoViewModel
    {
        public PercentualTributadoMonofasicaSobreCombustiveisComRecolhimentoDiferidoInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        /// <summary>
        /// The base override, run last, loads these three again together with the deferral fields.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PercentualAdRem = Dto.PercentualAdRem;
            ValorAdRem = Dto.ValorAdRem;
            QuantidadeTributada = Dto.QuantidadeTributada;
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// Null or non-PercentualDto input returns early. Otherwise the base writes these three
        /// again plus its own fields.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            if (percentualDto == null) return;
            percentualDto.PercentualAdRem = PercentualAdRem;
            percentualDto.ValorAdRem = ValorAdRem;
            percentualDto.QuantidadeTributada = QuantidadeTributada;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
