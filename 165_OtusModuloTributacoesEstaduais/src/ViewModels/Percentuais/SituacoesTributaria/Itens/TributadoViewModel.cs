/*
 * Base item view model for taxed situations, holding a base-calculation modality combo box, an
 * ICMS percentage above zero and an internal FCP percentage; the reduced-base and substitution
 * classes build on it. ProjectedAsViewModel creates these from the PercentualDto, mapping
 * Percentual to PercentualIcms, and then calls SituacaoTributariaItemViewModel. AtualizarDto
 * reverses that mapping before delegating.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoViewModel : SituacaoTributariaItemViewModel
    {
        public TributadoViewModel(PercentualDto dto) : base(dto)
        {
        }

        public ModalidadeBaseCalculoComboBoxViewModel ModalidadesBaseCalculo { get; protected set; }

        [Valid]
        public ValorMaiorQueZeroViewModel PercentualIcms { get; set; }

        [Valid]
        public ValorViewModel PercentualFundoCombatePobrezaInterno { get; set; }

        public override string Informacao
        {
            get
            {
                // Both percentages must exist to extend the summary. For example, parent "A" with
                // 18 and 2 gives "A - Perc. Icms: 18 - Perc. FCP: 2".
                return HelperObject.IsNot(PercentualIcms).Null() && HelperObject.IsNot(PercentualFundoCombatePobrezaInterno).Null()
                    ? string.Format("{0} - Perc. Icms: {1} - Perc. FCP: {2}", base.Informacao, PercentualIcms.Informacao, PercentualFundoCombatePobrezaInterno.Informacao)
                    : base.Informacao;
            }
        }

        public override void ProjectedAsViewModel()
        {
            ModalidadesBaseCalculo = new ModalidadeBaseCalculoComboBoxViewModel(Dto.ModalidadeBaseCalculo);
            PercentualIcms = new ValorMaiorQueZeroViewModel(SituacaoTributariaDto, Dto.Percentual, "Percentual de ICMS");
            PercentualFundoCombatePobrezaInterno = new ValorViewModel(Dto.PercentualFundoCombatePobrezaInterno, "Percentual do FCP");
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualDto = dto as PercentualDto;

            if (percentualDto.IsNull()) return;

            // The ICMS editor's value goes into the DTO's plain Percentual field, the same one
            // ProjectedAsViewModel read it from.
            percentualDto.ModalidadeBaseCalculo = ModalidadesBaseCalculo.Dto();
            percentualDto.Percentual = PercentualIcms.Valor;
            percentualDto.PercentualFundoCombatePobrezaInterno = PercentualFundoCombatePobrezaInterno.Valor;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
