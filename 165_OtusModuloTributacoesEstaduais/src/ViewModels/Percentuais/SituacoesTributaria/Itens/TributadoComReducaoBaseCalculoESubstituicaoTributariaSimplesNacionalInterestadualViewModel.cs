/*
 * Adds the destination-state FCP percentage to the Simples Nacional variant of the
 * reduced-base-with-substitution item, for interstate use. Each override sets its own field and
 * then calls the parent's version, whose chain adds the Simples Nacional credit percentage and all
 * the ST fields.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalInterestadualViewModel : TributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalViewModel
    {
        public TributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalInterestadualViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        [Valid]
        public ValorViewModel PercentualFundoCombatePobreza { get; set; }

        public override void ProjectedAsViewModel()
        {
            // Assigned before the base projection; the base chain creates the Simples Nacional and
            // ST wrappers afterwards.
            PercentualFundoCombatePobreza = new ValorViewModel(Dto.PercentualFundoCombatePobreza,
                                                               "Percentual do FCP (UF destinatário)");
            base.ProjectedAsViewModel();
        }

        public override string Informacao
        {
            get
            {
                // Example: parent text "A", which already ends with the " - Perc. SN: …" part when
                // that wrapper exists, and FCP "2" give "A - Perc.FCP UF Dest: 2".
                return HelperObject.IsNull(PercentualFundoCombatePobreza)
                    ? base.Informacao
                    : string.Format("{0} - Perc.FCP UF Dest: {1}", base.Informacao, PercentualFundoCombatePobreza.Informacao);
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoProjetado = dto as PercentualDto;
            if (HelperObject.IsNull(dtoProjetado))
            {
                return;
            }

            // Valor is read without a guard, so projection must come first. A non-PercentualDto
            // argument returns before anything is written.
            dtoProjetado.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza.Valor;
            base.AtualizarDto(ref dtoProjetado);
        }
    }
}
