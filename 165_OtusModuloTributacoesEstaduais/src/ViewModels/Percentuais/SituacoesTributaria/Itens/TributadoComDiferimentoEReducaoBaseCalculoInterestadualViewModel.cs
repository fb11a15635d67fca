/*
 * Adds the internal percentage and the destination-state FCP percentage to the
 * deferral-with-reduced-base item for interstate operations. Its three overrides set or write
 * their own fields and then call the TributadoComDiferimentoEReducaoBaseCalculoViewModel versions.
 * Those handle the ICMS, FCP, base and deferral percentages, the pickers and the tax-benefit code.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoComDiferimentoEReducaoBaseCalculoInterestadualViewModel : TributadoComDiferimentoEReducaoBaseCalculoViewModel
    {
        public TributadoComDiferimentoEReducaoBaseCalculoInterestadualViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        [Valid]
        public ValorIgualOuMaiorQueZero PercentualInterno { get; set; }

        [Valid]
        public ValorViewModel PercentualFundoCombatePobreza { get; set; }

        public override void ProjectedAsViewModel()
        {
            // PercentualInterno is a ValorIgualOuMaiorQueZero here, whereas the substitution
            // classes use ValorMaiorQueZeroViewModel for the same DTO field.
            PercentualInterno = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualInterno,
                                                             "Percentual interno");
            PercentualFundoCombatePobreza = new ValorViewModel(Dto.PercentualFundoCombatePobreza,
                                                               "Percentual do FCP (UF destinatário)");
            // The base projection also assigns CodigoBeneficioFiscal from Dto, so after both run
            // it holds Dto.CodigoBeneficioFiscal.
            CodigoBeneficioFiscal = Dto.CodigoBeneficioFiscal;
            base.ProjectedAsViewModel();
        }

        public override string Informacao
        {
            get
            {
                // Both wrappers must exist. Example: base "A", internal "18" and FCP "2" give "A -
                // Perc. Interno: 18 - Perc.FCP UF Dest: 2".
                return HelperObject.IsNull(PercentualInterno) || HelperObject.IsNull(PercentualFundoCombatePobreza)
                    ? base.Informacao
                    : string.Format("{0} - Perc. Interno: {1} - Perc.FCP UF Dest: {2}", base.Informacao,
                                    PercentualInterno.Informacao, PercentualFundoCombatePobreza.Informacao);
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoProjetado = dto as PercentualDto;
            if (HelperObject.IsNull(dtoProjetado))
            {
                return;
            }

            // These fields are written before the base chain runs. The base then writes
            // Percentual, the base and deferral percentages and the benefit code into the same
            // DTO.
            dtoProjetado.PercentualInterno = PercentualInterno.Valor;
            dtoProjetado.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza.Valor;
            dtoProjetado.CodigoBeneficioFiscal = CodigoBeneficioFiscal;
            base.AtualizarDto(ref dtoProjetado);
        }
    }
}
