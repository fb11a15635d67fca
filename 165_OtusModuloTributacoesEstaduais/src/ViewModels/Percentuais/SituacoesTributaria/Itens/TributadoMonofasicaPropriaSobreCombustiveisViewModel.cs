/*
 * Single-phase fuel item with one AdRem percentage that must be zero or more. Projection reads it
 * from the PercentualDto, and AtualizarDto writes it back.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoMonofasicaPropriaSobreCombustiveisViewModel : SituacaoTributariaItemViewModel
    {
        public TributadoMonofasicaPropriaSobreCombustiveisViewModel(PercentualDto dto) : base(dto)
        {
        }

        [Valid]
        public virtual ValorIgualOuMaiorQueZero PercentualAdRem { get; set; }

        public override void ProjectedAsViewModel()
        {
            PercentualAdRem = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualAdRem, "Percentual AdRem");
            // The value must exist before this call so the root base can hook it.
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            // Leaves a non-PercentualDto dto untouched and skips the base write.
            if (HelperObject.IsNull(percentualDto)) return;
            percentualDto.PercentualAdRem = PercentualAdRem.Valor;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
