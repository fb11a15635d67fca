/*
 * Per-unit IPI group: CstIPI plus the value and unit value, mirroring IIPITributadoPorUnidade with
 * the code added.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    public interface IGrupoIpiTributadoPoUnidade
    {
        ICSTIPI CstIPI { get; }
        decimal Valor { get; }
        decimal ValorUnidadeIpi { get; }
    }
}
