/*
 * Interstate variant of the tax substitution view model that adds a destination-state FCP
 * percentage. ProjectedAsViewModel creates that editor before the parent builds its own.
 * Informacao appends it to the parent summary once it exists, and AtualizarDto writes its value to
 * the PercentualDto before the parent writes the rest.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoComSubstituicaoTributariaInterestadualViewModel : TributadoComSubstituicaoTributariaViewModel
    {
        public TributadoComSubstituicaoTributariaInterestadualViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        [Valid]
        public ValorViewModel PercentualFundoCombatePobreza { get; set; }

        public override void ProjectedAsViewModel()
        {
            PercentualFundoCombatePobreza = new ValorViewModel(Dto.PercentualFundoCombatePobreza, "Percentual do FCP (UF destinatário)");
            base.ProjectedAsViewModel();
        }

        public override string Informacao
        {
            get
            {
                return HelperObject.IsNot(PercentualFundoCombatePobreza).Null()
                    ? string.Format("{0} - Perc.FCP UF Dest: {1}", base.Informacao, PercentualFundoCombatePobreza.Informacao)
                    : base.Informacao;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualDto = dto as PercentualDto;
            // A DTO that is not a PercentualDto is left untouched, and the parent is not called
            // either.
            if (percentualDto.IsNull()) return;

            percentualDto.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza.Valor;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
