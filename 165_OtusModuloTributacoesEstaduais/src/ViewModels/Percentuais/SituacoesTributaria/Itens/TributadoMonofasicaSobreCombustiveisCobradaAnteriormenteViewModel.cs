/*
 * Fuel item whose single-phase tax was charged earlier, with the previously retained AdRem
 * percentage held as a value that must be zero or more. Projection reads it from the
 * PercentualDto, and AtualizarDto copies it back.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoMonofasicaSobreCombustiveisCobradaAnteriormenteViewModel : SituacaoTributariaItemViewModel
    {
        public TributadoMonofasicaSobreCombustiveisCobradaAnteriormenteViewModel(PercentualDto dto) : base(dto)
        {
        }

        [Valid]
        public virtual ValorIgualOuMaiorQueZero PercentualAdRemRetidoAnteriormente { get; set; }

        public override void ProjectedAsViewModel()
        {
            PercentualAdRemRetidoAnteriormente = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualAdRemRetidoAnteriormente, "Percentual AdRem retido anteriormente");
            // Runs after the value exists so the root base can connect it to Valido.
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            // Ignores a dto of another type, and the base write is skipped too.
            if (HelperObject.IsNull(percentualDto)) return;
            percentualDto.PercentualAdRemRetidoAnteriormente = PercentualAdRemRetidoAnteriormente.Valor;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
