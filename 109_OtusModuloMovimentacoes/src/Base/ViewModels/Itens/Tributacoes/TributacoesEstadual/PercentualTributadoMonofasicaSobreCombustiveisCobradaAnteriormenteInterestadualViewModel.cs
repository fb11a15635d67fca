/*
 * Interestadual variant of
 * PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteViewModel. Both overrides copy
 * the same four AdRem and quantity fields that the base class copies, then call it.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteInterestadualViewModel : PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteViewModel
    {
        public PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        /// <summary>
        /// base.ProjectedAsViewModel, called last, reads these same four Dto fields again before
        /// loading the inherited ones.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PercentualAdRemRetidoAnteriormente = Dto.PercentualAdRemRetidoAnteriormente;
            ValorAdRemRetidoAnteriormente = Dto.ValorAdRemRetidoAnteriormente;
            QuantidadeTributada = Dto.QuantidadeTributada;
            QuantidadeTributadaRetidaAnteriormente = Dto.QuantidadeTributadaRetidaAnteriormente;
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// A null or foreign dto returns early. Otherwise the base writes these same four fields
        /// into the object again, then its own inherited fields.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            if (percentualDto == null) return;
            percentualDto.PercentualAdRemRetidoAnteriormente = PercentualAdRemRetidoAnteriormente;
            percentualDto.ValorAdRemRetidoAnteriormente = ValorAdRemRetidoAnteriormente;
            percentualDto.QuantidadeTributada = QuantidadeTributada;
            percentualDto.QuantidadeTributadaRetidaAnteriormente = QuantidadeTributadaRetidaAnteriormente;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
