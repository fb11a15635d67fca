/*
 * Interestadual variant of
 * PercentualTributadoMonofasicaPropriaResponsabilidadeRetencaoCombustiveisViewModel. Both
 * overrides move the AdRem rates, AdRem amounts and taxed quantities, own and retained, between
 * the view model and a PercentualDto. They then hand over to the inherited overrides for
 * everything else.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoMonofasicaPropriaResponsabilidadeRetencaoCombustiveisInterestadualViewModel : PercentualTributadoMonofasicaPropriaResponsabilidadeRetencaoCombustiveisViewModel
    {
        public PercentualTributadoMonofasicaPropriaResponsabilidadeRetencaoCombustiveisInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        /// <summary>
        /// Loads the six AdRem and quantity fields from Dto before base.ProjectedAsViewModel loads
        /// the rest.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PercentualAdRem = Dto.PercentualAdRem;
            PercentualAdRemRetido = Dto.PercentualAdRemRetido;
            ValorAdRem = Dto.ValorAdRem;
            ValorAdRemRetido = Dto.ValorAdRemRetido;
            QuantidadeTributada = Dto.QuantidadeTributada;
            QuantidadeTributadaRetida = Dto.QuantidadeTributadaRetida;
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// Returns with nothing written, base fields included, when dto is null or not a
        /// PercentualDto. Otherwise it copies the six fields and passes the same object by ref to
        /// the base.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            if (percentualDto == null) return;
            percentualDto.PercentualAdRem = PercentualAdRem;
            percentualDto.PercentualAdRemRetido = PercentualAdRemRetido;
            percentualDto.ValorAdRem = ValorAdRem;
            percentualDto.ValorAdRemRetido = ValorAdRemRetido;
            percentualDto.QuantidadeTributada = QuantidadeTributada;
            percentualDto.QuantidadeTributadaRetida = QuantidadeTributadaRetida;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
