/*
 * Adds the FCP percentage for the destination state to the reduced-base, substitution and deferral
 * item. The field is built before the parent projection, appended to the parent summary once it
 * exists, and written onto the PercentualDto before the parent writes its own fields.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoInterestadualViewModel : TributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoViewModel
    {

        [Valid]
        public ValorViewModel PercentualFundoCombatePobreza { get; set; }

        public TributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoInterestadualViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            PercentualFundoCombatePobreza = new ValorViewModel(Dto.PercentualFundoCombatePobreza, "Percentual do FCP (UF destinatário)");

            base.ProjectedAsViewModel();
        }

        public override string Informacao
        {
            get
            {
                // The field is null before projection, and only then is the parent summary
                // returned unchanged.
                if (HelperObject.IsNotNull(PercentualFundoCombatePobreza))
                {
                    return $"{base.Informacao}" +
                           $" - Perc.FCP UF Dest: {PercentualFundoCombatePobreza.Informacao}";
                }

                return base.Informacao;
            }

        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualDto = dto as PercentualDto;
            // Any dto that is not a PercentualDto returns here, so none of the parent's fields are
            // written either.
            if (HelperObject.IsNull(percentualDto))
                return;
            
            // The field is dereferenced without a check, so ProjectedAsViewModel must have run
            // first. The write goes to the caller's object because PercentualDto is a reference
            // type.
            percentualDto.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza.Valor;
            
            base.AtualizarDto(ref percentualDto);
        }
    }
}
