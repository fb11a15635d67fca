/*
 * Interestadual variant of PercentualTributadoMonofasicaPropriaSobreCombustiveisViewModel. It
 * syncs PercentualAdRem, ValorAdRem and QuantidadeTributada with a PercentualDto, then delegates
 * each direction to the base class.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoMonofasicaPropriaSobreCombustiveisInterestadualViewModel : PercentualTributadoMonofasicaPropriaSobreCombustiveisViewModel
    {
        public PercentualTributadoMonofasicaPropriaSobreCombustiveisInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        /// <summary>
        /// Loads the three fields from Dto, then lets the base load the remaining ones.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PercentualAdRem = Dto.PercentualAdRem;
            ValorAdRem = Dto.ValorAdRem;
            QuantidadeTributada = Dto.QuantidadeTributada;
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// A null or non-PercentualDto argument ends the call early, so the base class writes
        /// nothing either.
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
