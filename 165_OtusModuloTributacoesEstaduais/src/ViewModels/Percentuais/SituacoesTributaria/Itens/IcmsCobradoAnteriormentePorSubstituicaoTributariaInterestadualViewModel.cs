/*
 * Adds two interstate percentages to the previously-charged ICMS by substitution item: an internal
 * percentage and the FCP percentage for the destination state. Projection builds both fields
 * before the inherited ones. The summary adds them only when both exist. AtualizarDto writes both
 * onto the PercentualDto, then hands it to the parent, which writes its own fields.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class IcmsCobradoAnteriormentePorSubstituicaoTributariaInterestadualViewModel : IcmsCobradoAnteriormentePorSubstituicaoTributariaViewModel
    {
        [Valid]
        public ValorViewModel PercentualInterno { get; set; }

        [Valid]
        public ValorViewModel PercentualFundoCombatePobreza { get; set; }
        
        public IcmsCobradoAnteriormentePorSubstituicaoTributariaInterestadualViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            PercentualInterno = new ValorViewModel(Dto.PercentualInterno, "Percentual interno");
            PercentualFundoCombatePobreza = new ValorViewModel(Dto.PercentualFundoCombatePobreza, "Percentual do FCP (UF destinatário)");
            
            base.ProjectedAsViewModel();
        }

        public override string Informacao
        {
            get
            {
                // Both fields stay null until ProjectedAsViewModel runs, so before that only the
                // parent's summary is returned.
                if (HelperObject.IsNotNull(PercentualInterno) && HelperObject.IsNotNull(PercentualFundoCombatePobreza))
                {
                    return $"{base.Informacao} - Perc. Interno: {PercentualInterno.Informacao}" +
                    $" - Perc.FCP UF Dest: {PercentualFundoCombatePobreza.Informacao}";
                }

                return base.Informacao;
            }

        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualDto = dto as PercentualDto;
            // `as` gives null when T is not a PercentualDto; the method then returns without
            // writing anything, not even the parent's fields.
            if (HelperObject.IsNull(percentualDto))
                return;

            // Valor is read directly, so ProjectedAsViewModel must have run first. PercentualDto
            // is a reference type (it is the target of `as`), so these writes land on the caller's
            // object.
            percentualDto.PercentualInterno = PercentualInterno.Valor;
            percentualDto.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza.Valor;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
