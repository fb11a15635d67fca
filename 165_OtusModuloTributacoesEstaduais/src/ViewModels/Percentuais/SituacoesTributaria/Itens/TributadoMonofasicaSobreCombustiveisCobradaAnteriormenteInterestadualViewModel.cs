/*
 * Interstate form of the fuel item whose single-phase tax was charged earlier. It adds the
 * previously retained AdRem percentage to the summary text and writes that percentage back before
 * the inherited write.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoMonofasicaSobreCombustiveisCobradaAnteriormenteInterestadualViewModel : TributadoMonofasicaSobreCombustiveisCobradaAnteriormenteViewModel
    {
        public TributadoMonofasicaSobreCombustiveisCobradaAnteriormenteInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            PercentualAdRemRetidoAnteriormente = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualAdRemRetidoAnteriormente, "Percentual AdRem retido anteriormente");
            base.ProjectedAsViewModel();
        }

        public override string Informacao
        {
            get
            {
                // Until projection creates the value, only the inherited summary is shown.
                if (HelperObject.IsNull(PercentualAdRemRetidoAnteriormente) == false)
                {
                    return $"{base.Informacao} - Perc.AdRem ret. anterirmente: {PercentualAdRemRetidoAnteriormente.Informacao}";
                }
                return base.Informacao;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            // Returns without writing, and without calling the base chain, if the dto is not a
            // PercentualDto.
            if (HelperObject.IsNull(percentualDto)) return;
            percentualDto.PercentualAdRemRetidoAnteriormente = PercentualAdRemRetidoAnteriormente.Valor;
            // The inherited write runs after this class's field has been written.
            base.AtualizarDto(ref percentualDto);
        }
    }
}
