/*
 * Adds the destination-state FCP percentage to the reduced-base-with-substitution item for
 * interstate use. Each override handles that single field and then delegates to
 * TributadoComReducaoBaseCalculoESubstituicaoTributariaViewModel. That class projects, summarises
 * and saves the ST, MVA, FCP-ST and internal percentages and the pickers.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoComReducaoBaseCalculoESubstituicaoTributariaInterestadualViewModel : TributadoComReducaoBaseCalculoESubstituicaoTributariaViewModel
    {
        public TributadoComReducaoBaseCalculoESubstituicaoTributariaInterestadualViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        [Valid]
        public ValorViewModel PercentualFundoCombatePobreza { get; set; }

        public override void ProjectedAsViewModel()
        {
            // Unlike most wrappers here, ValorViewModel is built without SituacaoTributariaDto,
            // from only the stored value and a label.
            PercentualFundoCombatePobreza = new ValorViewModel(Dto.PercentualFundoCombatePobreza,
                                                               "Percentual do FCP (UF destinatário)");
            base.ProjectedAsViewModel();
        }

        public override string Informacao
        {
            get
            {
                // Falls back to the base text until projection has assigned the wrapper; otherwise
                // it appends " - Perc.FCP UF Dest: " and the wrapper's text.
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

            // Written first; the base chain then fills its own fields on the same PercentualDto.
            dtoProjetado.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza.Valor;
            base.AtualizarDto(ref dtoProjetado);
        }
    }
}
