/*
 * Interstate variant of the taxed item view model, adding an internal percentage that must be
 * above zero and a destination-state FCP percentage. ProjectedAsViewModel builds both editors from
 * the PercentualDto and then lets the parent build its own. Informacao extends the parent summary,
 * and AtualizarDto copies both values into the DTO before the parent adds its fields.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoInterestadualViewModel : TributadoViewModel
    {
        public TributadoInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        [Valid]
        public ValorMaiorQueZeroViewModel PercentualInterno { get; set; }

        [Valid]
        public ValorViewModel PercentualFundoCombatePobreza { get; set; }

        public override void ProjectedAsViewModel()
        {
            PercentualInterno = new ValorMaiorQueZeroViewModel(SituacaoTributariaDto, Dto.PercentualInterno, "Percentual interno");
            PercentualFundoCombatePobreza = new ValorViewModel(Dto.PercentualFundoCombatePobreza, "Percentual do FCP (UF destinatário)");
            base.ProjectedAsViewModel();
        }
   
        public override string Informacao
        {
            get
            {
                // The extra text appears only when both editors exist. For example, parent "A"
                // with 12 and 2 yields "A - Perc. Interno: 12 - Perc.FCP UF Dest: 2".
                return HelperObject.IsNot(PercentualInterno).Null() && HelperObject.IsNot(PercentualFundoCombatePobreza).Null()
                    ? string.Format("{0} - Perc. Interno: {1} - Perc.FCP UF Dest: {2}", base.Informacao, PercentualInterno.Informacao, PercentualFundoCombatePobreza.Informacao)
                    : base.Informacao;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualDto = dto as PercentualDto;
            if (percentualDto.IsNull()) return;

            percentualDto.PercentualInterno = PercentualInterno.Valor;
            percentualDto.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza.Valor;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
