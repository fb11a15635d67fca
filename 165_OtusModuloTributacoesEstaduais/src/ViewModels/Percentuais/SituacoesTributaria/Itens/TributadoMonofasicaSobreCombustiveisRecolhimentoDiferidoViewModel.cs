/*
 * Fuel item with deferred collection, holding an AdRem percentage and a deferral percentage, each
 * of which must be zero or more. Projection reads both from the PercentualDto, and AtualizarDto
 * writes both back.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoMonofasicaSobreCombustiveisRecolhimentoDiferidoViewModel : SituacaoTributariaItemViewModel
    {
        public TributadoMonofasicaSobreCombustiveisRecolhimentoDiferidoViewModel(PercentualDto dto) : base(dto)
        {
        }

        [Valid]
        public virtual ValorIgualOuMaiorQueZero PercentualAdRem { get; set; }

        [Valid]
        public virtual ValorIgualOuMaiorQueZero PercentualDiferimento { get; set; }

        public override void ProjectedAsViewModel()
        {
            PercentualAdRem = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualAdRem, "Percentual AdRem");
            PercentualDiferimento = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualDiferimento, "Percentual diferimento");
            // Both values must exist before this call so the root base hooks them and can build
            // Informacao.
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            // A dto that is not a PercentualDto is left unchanged, and the base write does not
            // happen.
            if (HelperObject.IsNull(percentualDto)) return;
            percentualDto.PercentualAdRem = PercentualAdRem.Valor;
            percentualDto.PercentualDiferimento = PercentualDiferimento.Valor;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
