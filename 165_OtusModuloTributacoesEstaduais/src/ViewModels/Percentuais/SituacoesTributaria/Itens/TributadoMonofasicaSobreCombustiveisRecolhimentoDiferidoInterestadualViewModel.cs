/*
 * Interstate form of the fuel item with deferred collection. It adds both the AdRem and the
 * deferral percentages to the summary text and writes both back to the PercentualDto before the
 * inherited write.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoMonofasicaSobreCombustiveisRecolhimentoDiferidoInterestadualViewModel : TributadoMonofasicaSobreCombustiveisRecolhimentoDiferidoViewModel
    {
        public TributadoMonofasicaSobreCombustiveisRecolhimentoDiferidoInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            PercentualAdRem = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualAdRemDiferido, "Percentual AdRem");
            PercentualDiferimento = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualDiferimento, "Percentual diferimento");
            base.ProjectedAsViewModel();
        }

        public override string Informacao
        {
            get
            {
                // Only PercentualAdRem is checked because projection always creates it together
                // with PercentualDiferimento; before projection both are null and the inherited
                // text is returned.
                if (HelperObject.IsNull(PercentualAdRem) == false)
                {
                    return $"{base.Informacao} - Perc.AdRem: {PercentualAdRem.Informacao} - Perc.diferimento: {PercentualDiferimento.Informacao}";
                }
                return base.Informacao;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            // When the dto is not a PercentualDto, nothing is written and the base is not called.
            if (HelperObject.IsNull(percentualDto)) return;
            percentualDto.PercentualAdRem = PercentualAdRem.Valor;
            percentualDto.PercentualDiferimento = PercentualDiferimento.Valor;
            // The base chain writes its own fields after these two.
            base.AtualizarDto(ref percentualDto);
        }
    }
}
