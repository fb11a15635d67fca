/*
 * Interstate variant of the Simples Nacional item view model, adding an internal percentage above
 * zero and a destination-state FCP percentage. Both editors are created from the PercentualDto in
 * ProjectedAsViewModel, ahead of the parent's own projection. Their text is appended to the parent
 * summary, and AtualizarDto writes their values to the DTO before delegating to the parent.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoSimplesNacionalInterestadualViewModel : TributadoSimplesNacionalViewModel
    {
        public TributadoSimplesNacionalInterestadualViewModel(PercentualDto dto) : base(dto)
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
                // Falls back to the parent text until both editors exist.
                return HelperObject.IsNot(PercentualInterno).Null() && HelperObject.IsNot(PercentualFundoCombatePobreza).Null()
                    ? string.Format("{0} - Perc. Interno: {1} - Perc.FCP UF Dest: {2}", base.Informacao, PercentualInterno.Informacao, PercentualFundoCombatePobreza.Informacao)
                    : base.Informacao;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualDto = dto as PercentualDto;
            // Both editors are read without null checks, so ProjectedAsViewModel must have run; a
            // DTO that is not a PercentualDto is skipped entirely.
            if (percentualDto.IsNull()) return;

            percentualDto.PercentualInterno = PercentualInterno.Valor;
            percentualDto.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza.Valor;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
