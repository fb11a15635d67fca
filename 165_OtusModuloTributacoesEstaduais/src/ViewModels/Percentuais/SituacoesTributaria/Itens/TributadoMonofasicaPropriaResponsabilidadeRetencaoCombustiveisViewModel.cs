/*
 * Single-phase fuel item where the holder is responsible for retention, with two AdRem percentages
 * held as values that must be zero or more. Projection creates both from the PercentualDto before
 * the root base hooks them, and AtualizarDto copies them back.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoMonofasicaPropriaResponsabilidadeRetencaoCombustiveisViewModel : SituacaoTributariaItemViewModel
    {
        public TributadoMonofasicaPropriaResponsabilidadeRetencaoCombustiveisViewModel(PercentualDto dto) : base(dto)
        {
        }

        [Valid]
        public virtual ValorIgualOuMaiorQueZero PercentualAdRem { get; set; }

        [Valid]
        public virtual ValorIgualOuMaiorQueZero PercentualAdRemRetido { get; set; }

        public override void ProjectedAsViewModel()
        {
            PercentualAdRem = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualAdRem, "Percentual AdRem");
            PercentualAdRemRetido = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualAdRemRetido, "Percentual AdRem retido");
            // Called after both values exist so the root projection can hook them to Valido and
            // build Informacao.
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            // A dto of another type makes the method return without writing and without calling
            // the base.
            if (HelperObject.IsNull(percentualDto)) return;
            percentualDto.PercentualAdRem = PercentualAdRem.Valor;
            percentualDto.PercentualAdRemRetido = PercentualAdRemRetido.Valor;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
