/*
 * Holds four percentages for the previously-charged ICMS by substitution situation: effective
 * base, effective ICMS, substitution and FCP retained by ST. ProjectedAsViewModel copies each from
 * the Dto into a labelled ValorViewModel and then runs the parent projection. Informacao appends
 * the four values to the parent summary. AtualizarDto copies the values back before the parent
 * writes its fields. The interstate subclass runs its own fields first and then calls each of
 * these methods.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class IcmsCobradoAnteriormentePorSubstituicaoTributariaViewModel : SituacaoTributariaItemViewModel
    {
        [Valid]
        public ValorViewModel PercentualBaseCalculoIcmsEfetivo { get; set; }

        [Valid]
        public ValorViewModel PercentualIcmsEfetivo { get; set; }

        [Valid]
        public ValorViewModel PercentualSubstituicaoTributaria { get; set; }

        [Valid]
        public ValorViewModel PercentualFundoCombatePobrezaStInterno { get; set; }

        public IcmsCobradoAnteriormentePorSubstituicaoTributariaViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        public override string Informacao
        {
            get
            {
                // All four fields must be non-null. Otherwise, for example before projection, only
                // the parent summary is shown. With all set, the text reads like "<parent> - Perc.
                // BC Icms efetivo: 100.00% - Perc. ICMS efetivo: 18.00% - …", with the number
                // format taken from the current culture.
                if (HelperObject.IsNotNull(PercentualBaseCalculoIcmsEfetivo) && HelperObject.IsNotNull(PercentualIcmsEfetivo) && HelperObject.IsNotNull(PercentualSubstituicaoTributaria) && HelperObject.IsNotNull(PercentualFundoCombatePobrezaStInterno))
                {
                    return $"{base.Informacao}" +
                           $" - Perc. BC Icms efetivo: {PercentualBaseCalculoIcmsEfetivo.Informacao}" +
                           $" - Perc. ICMS efetivo: {PercentualIcmsEfetivo.Informacao}" +
                           $" - Perc. ST: {PercentualSubstituicaoTributaria.Informacao}" + 
                           $" - Perc. FCP ST: {PercentualFundoCombatePobrezaStInterno.Informacao}";
                }

                return base.Informacao;
            }

        }

        public override void ProjectedAsViewModel()
        {
            // Each projection creates new ValorViewModel instances. Any action set through
            // SetarAcaoAoAlterouValor on an earlier instance does not carry over to the new ones.
            PercentualBaseCalculoIcmsEfetivo = new ValorViewModel(Dto.PercentualBaseCalculoIcmsEfetivo, "Percentual base de cálculo ICMS efetivo");
            PercentualIcmsEfetivo = new ValorViewModel(Dto.PercentualIcmsEfetivo, "Percentual ICMS efetivo");
            PercentualSubstituicaoTributaria = new ValorViewModel(Dto.PercentualSubstituicaoTributaria, "Percentual substituição tributária");
            PercentualFundoCombatePobrezaStInterno = new ValorViewModel(Dto.PercentualFundoCombatePobrezaStInterno, "Percentual do FCP retido por ST");

            // The parent projection runs only after these four fields exist.
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // If T is not a PercentualDto, nothing is written here or in the parent.
            var percentualDto = dto as PercentualDto;
            if (HelperObject.IsNull(percentualDto))
                return;

            // Valor is dereferenced on each field, so this requires a prior ProjectedAsViewModel.
            // The fields of this class are written before the parent's.
            percentualDto.PercentualBaseCalculoIcmsEfetivo = PercentualBaseCalculoIcmsEfetivo.Valor;
            percentualDto.PercentualIcmsEfetivo = PercentualIcmsEfetivo.Valor;
            percentualDto.PercentualSubstituicaoTributaria = PercentualSubstituicaoTributaria.Valor;
            percentualDto.PercentualFundoCombatePobrezaStInterno = PercentualFundoCombatePobrezaStInterno.Valor;

            base.AtualizarDto(ref percentualDto);
        }
    }
}
