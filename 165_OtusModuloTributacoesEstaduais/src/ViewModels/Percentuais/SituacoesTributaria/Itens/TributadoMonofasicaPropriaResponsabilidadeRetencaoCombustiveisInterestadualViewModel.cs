/*
 * Interstate form of the single-phase fuel item where the holder is responsible for retention. It
 * keeps both AdRem percentages from the base class, rebuilds them from the PercentualDto during
 * projection, and appends them to the summary text. AtualizarDto writes the two values and then
 * lets the base chain run.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoMonofasicaPropriaResponsabilidadeRetencaoCombustiveisInterestadualViewModel : TributadoMonofasicaPropriaResponsabilidadeRetencaoCombustiveisViewModel
    {
        public TributadoMonofasicaPropriaResponsabilidadeRetencaoCombustiveisInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            PercentualAdRem = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualAdRem, "Percentual AdRem");
            PercentualAdRemRetido = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualAdRemRetido, "Percentual AdRem retido");
            base.ProjectedAsViewModel();
        }

        public override string Informacao
        {
            get
            {
                // Both values are created together during projection; until then, only the
                // inherited summary is shown.
                if (HelperObject.IsNull(PercentualAdRem) == false && HelperObject.IsNull(PercentualAdRemRetido) == false)
                {
                    return $"{base.Informacao} - Perc.AdRem: {PercentualAdRem.Informacao} - Perc.AdRem retido: {PercentualAdRemRetido.Informacao}";
                }
                return base.Informacao;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            // Any dto that is not a PercentualDto is ignored, and the base classes are not asked
            // to write.
            if (HelperObject.IsNull(percentualDto)) return;
            percentualDto.PercentualAdRem = PercentualAdRem.Valor;
            percentualDto.PercentualAdRemRetido = PercentualAdRemRetido.Valor;
            // The base chain runs after these two fields have been written.
            base.AtualizarDto(ref percentualDto);
        }
    }
}
