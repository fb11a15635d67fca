/*
 * Interstate form of the own single-phase fuel item. It shows the AdRem percentage in the summary
 * and writes it back through AtualizarDto before the inherited write runs.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoMonofasicaPropriaSobreCombustiveisInterestadualViewModel : TributadoMonofasicaPropriaSobreCombustiveisViewModel
    {
        public TributadoMonofasicaPropriaSobreCombustiveisInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            PercentualAdRem = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualAdRem, "Percentual AdRem");
            base.ProjectedAsViewModel();
        }

        public override string Informacao
        {
            get
            {
                // Only the inherited summary is shown until projection has created the value.
                if (HelperObject.IsNull(PercentualAdRem) == false)
                {
                    return $"{base.Informacao} - Perc.AdRem: {PercentualAdRem.Informacao}";
                }
                return base.Informacao;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            // Stops early and skips the base write when the dto is not a PercentualDto.
            if (HelperObject.IsNull(percentualDto)) return;
            percentualDto.PercentualAdRem = PercentualAdRem.Valor;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
