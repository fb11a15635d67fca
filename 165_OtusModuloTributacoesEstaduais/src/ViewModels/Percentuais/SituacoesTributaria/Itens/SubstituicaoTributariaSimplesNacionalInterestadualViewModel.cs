/*
 * Extends the Simples Nacional substitution item with one more percentage, the FCP rate for the
 * destination state, which it reads from and writes back to the same PercentualDto as its base.
 * Each override handles its own field first and then defers to the base class, so the base chain
 * still projects, describes and saves every inherited field.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class SubstituicaoTributariaSimplesNacionalInterestadualViewModel : SubstituicaoTributariaSimplesNacionalViewModel
    {
        public SubstituicaoTributariaSimplesNacionalInterestadualViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        [Valid]
        public ValorViewModel PercentualFundoCombatePobreza { get; set; }

        public override void ProjectedAsViewModel()
        {
            // Built before the base projection runs. Until ProjectedAsViewModel has been called
            // this property is null, and Informacao falls back to the base text.
            PercentualFundoCombatePobreza = new ValorViewModel(Dto.PercentualFundoCombatePobreza, "Percentual do FCP (UF destinatário)");
            base.ProjectedAsViewModel();
        }

        public override string Informacao
        {
            get
            {
                // Example: base text "A" and FCP text "2" give "A - Perc.FCP UF Dest: 2".
                return HelperObject.IsNull(PercentualFundoCombatePobreza)
                    ? base.Informacao
                    : string.Format("{0} - Perc.FCP UF Dest: {1}", base.Informacao, PercentualFundoCombatePobreza.Informacao);
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoProjetado = dto as PercentualDto;
            if (HelperObject.IsNull(dtoProjetado))
            {
                return;
            }

            // Valor is read without a null check, so ProjectedAsViewModel must have run first. A
            // DTO that is not a PercentualDto returns early and leaves every field unchanged, base
            // fields included.
            dtoProjetado.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza.Valor;
            base.AtualizarDto(ref dtoProjetado);
        }
    }
}
