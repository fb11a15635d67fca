/*
 * Item view model for Simples Nacional taxation that adds one ICMS credit percentage of zero or
 * more on top of SituacaoTributariaItemViewModel. ProjectedAsViewModel creates that editor from
 * the PercentualDto before calling the parent, and AtualizarDto writes its value back before
 * delegating.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoSimplesNacionalViewModel : SituacaoTributariaItemViewModel
    {
        public TributadoSimplesNacionalViewModel(PercentualDto dto) : base(dto)
        {
        }

        [Valid]
        public ValorIgualOuMaiorQueZero PercentualSimplesNacional { get; set; }

        public override string Informacao
        {
            get
            {
                // Unlike the sibling classes, no dash precedes the added part, so parent "A" and 3
                // give "A Perc. SN: 3".
                return HelperObject.IsNot(PercentualSimplesNacional).Null()
                    ? string.Format("{0} Perc. SN: {1}", base.Informacao, PercentualSimplesNacional.Informacao)
                    : base.Informacao;
            }
        }
      
        public override void ProjectedAsViewModel()
        {
            PercentualSimplesNacional = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualSimplesNacional, "Percentual de crédito do ICMS Simples Nacional");
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualDto = dto as PercentualDto;
            if (percentualDto.IsNull()) return;

            percentualDto.PercentualSimplesNacional = PercentualSimplesNacional.Valor;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
