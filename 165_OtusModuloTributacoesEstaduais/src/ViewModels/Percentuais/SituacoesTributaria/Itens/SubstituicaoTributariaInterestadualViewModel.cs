/*
 * Adds the FCP percentage for the destination state on top of the substitution item. Projection
 * creates that percentage, the summary appends it, and AtualizarDto writes it back before the
 * inherited fields.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class SubstituicaoTributariaInterestadualViewModel : SubstituicaoTributariaViewModel
    {
        public SubstituicaoTributariaInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        [Valid]
        public ValorViewModel PercentualFundoCombatePobreza { get; set; }

        public override void ProjectedAsViewModel()
        {
            // Created before the base call so that the root projection finds the property and
            // hooks it to Valido.
            PercentualFundoCombatePobreza = new ValorViewModel(Dto.PercentualFundoCombatePobreza, "Percentual do FCP (UF destinatário)");
            base.ProjectedAsViewModel();
        }

        public override string Informacao
        {
            get
            {
                // While the value is still null, which means before projection, only the inherited
                // text is returned.
                if (HelperObject.IsNull(PercentualFundoCombatePobreza) == false)
                {
                    return $"{base.Informacao} - Perc.FCP UF Dest: {PercentualFundoCombatePobreza.Informacao}";
                }
                return base.Informacao;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            // A dto that is not a PercentualDto is left untouched, and the base write is skipped
            // as well.
            if (HelperObject.IsNull(percentualDto)) return;
            percentualDto.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza.Valor;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
