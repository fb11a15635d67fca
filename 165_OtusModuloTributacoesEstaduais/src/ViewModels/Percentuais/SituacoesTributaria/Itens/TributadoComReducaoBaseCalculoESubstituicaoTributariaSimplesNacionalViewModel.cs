/*
 * Adds the Simples Nacional ICMS credit percentage to the reduced-base-with-substitution item.
 * ProjectedAsViewModel builds it from Dto.PercentualSimplesNacional, and Informacao appends it to
 * the parent summary once it exists. AtualizarDto writes it back before calling
 * TributadoComReducaoBaseCalculoESubstituicaoTributariaViewModel.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalViewModel : TributadoComReducaoBaseCalculoESubstituicaoTributariaViewModel
    {
        public TributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        [Valid]
        public ValorIgualOuMaiorQueZero PercentualSimplesNacional { get; set; }

        public override string Informacao
        {
            get
            {
                // Unlike SubstituicaoTributariaSimplesNacionalViewModel, this separator includes a
                // dash: base "A" and SN "3" give "A - Perc. SN: 3".
                return HelperObject.IsNull(PercentualSimplesNacional)
                    ? base.Informacao
                    : string.Format("{0} - Perc. SN: {1}", base.Informacao, PercentualSimplesNacional.Informacao);
            }
        }

        public override void ProjectedAsViewModel()
        {
            // Receives SituacaoTributariaDto like the parent's wrappers; the parent projection
            // follows.
            PercentualSimplesNacional = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualSimplesNacional,
                                                                     "Percentual de crédito do ICMS Simples Nacional");
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoProjetado = dto as PercentualDto;
            if (HelperObject.IsNull(dtoProjetado))
            {
                return;
            }

            // Skipped, along with every parent write, when the argument is not a PercentualDto.
            dtoProjetado.PercentualSimplesNacional = PercentualSimplesNacional.Valor;

            base.AtualizarDto(ref dtoProjetado);
        }
    }
}
