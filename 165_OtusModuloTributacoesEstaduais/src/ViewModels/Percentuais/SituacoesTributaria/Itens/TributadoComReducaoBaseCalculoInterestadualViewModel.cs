/*
 * Extends the reduced-base view model for the interstate case, adding an internal percentage that
 * must be above zero and a destination-state FCP percentage. ProjectedAsViewModel builds both
 * editors from the PercentualDto before letting the parent build its own. Informacao tacks both
 * onto the parent's summary, and AtualizarDto copies both values back to the DTO before delegating
 * upward.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoComReducaoBaseCalculoInterestadualViewModel : TributadoComReducaoBaseCalculoViewModel
    {
        public TributadoComReducaoBaseCalculoInterestadualViewModel(PercentualDto dto) : base(dto)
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
                // Both children are null until ProjectedAsViewModel runs, and only when both exist
                // is the summary extended. For example, parent text "A" with children reporting 4
                // and 2 yields "A - Perc. Interno: 4 - Perc.FCP UF Dest: 2".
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
