/*
 * Extends the non-taxed item with an internal percentage and the FCP percentage for the
 * destination state. Both are built before the parent projection and shown in the summary only
 * when both exist. They are written onto the PercentualDto before the parent writes the
 * desoneração reason and percentage.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class NaoTributadoInterestadualViewModel : NaoTributadoViewModel
    {
        [Valid]
        public ValorViewModel PercentualInterno { get; set; }

        [Valid]
        public ValorViewModel PercentualFundoCombatePobreza { get; set; }

        public NaoTributadoInterestadualViewModel(PercentualDto dto)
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
                // Until projection both fields are null and only the parent summary is returned.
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
            // A dto of another type returns here, so the parent's fields are not written either.
            if (HelperObject.IsNull(percentualDto))
                return;

            // Requires ProjectedAsViewModel to have run, because these fields are dereferenced
            // without a null check.
            percentualDto.PercentualInterno = PercentualInterno.Valor;
            percentualDto.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza.Valor;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
