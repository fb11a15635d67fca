/*
 * Adds the Simples Nacional credit percentage and a base-calculation percentage to the
 * tax-substitution item, mapping both between PercentualDto and editable value wrappers.
 * ProjectedAsViewModel fills the wrappers from Dto, and Informacao extends the summary text once
 * they exist. AtualizarDto copies their values back and then lets SubstituicaoTributariaViewModel
 * do the same for its own fields.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class SubstituicaoTributariaSimplesNacionalViewModel : SubstituicaoTributariaViewModel
    {
        public SubstituicaoTributariaSimplesNacionalViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        [Valid]
        public ValorIgualOuMaiorQueZero PercentualSimplesNacional { get; set; }

        [Valid]
        public ValorMaiorQueZeroViewModel PercentualBaseCalculo { get; set; }

        public override string Informacao
        {
            get
            {
                // Only PercentualSimplesNacional is checked and shown; PercentualBaseCalculo never
                // appears in the summary. Example: base text "A" and SN text "3" give "A Perc. SN:
                // 3", with a space but no dash.
                return HelperObject.IsNull(PercentualSimplesNacional)
                    ? base.Informacao
                    : string.Format("{0} Perc. SN: {1}", base.Informacao, PercentualSimplesNacional.Informacao);
            }
        }

        public override void ProjectedAsViewModel()
        {
            // Both wrappers receive SituacaoTributariaDto along with the stored value and a
            // display label. The Interestadual subclass projects its own field before it calls
            // this method.
            PercentualSimplesNacional = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualSimplesNacional,
                                                                     "Percentual de crédito do ICMS Simples Nacional");
            PercentualBaseCalculo = new ValorMaiorQueZeroViewModel(SituacaoTributariaDto, Dto.PercentualBaseCalculo,
                                                                   "Percentual da base de cálculo");
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoProjetado = dto as PercentualDto;
            if (HelperObject.IsNull(dtoProjetado))
            {
                return;
            }

            // An argument that is not a PercentualDto returns early, so no field at any level of
            // the chain is written.
            dtoProjetado.PercentualSimplesNacional = PercentualSimplesNacional.Valor;
            dtoProjetado.PercentualBaseCalculo = PercentualBaseCalculo.Valor;
            base.AtualizarDto(ref dtoProjetado);
        }
    }
}
