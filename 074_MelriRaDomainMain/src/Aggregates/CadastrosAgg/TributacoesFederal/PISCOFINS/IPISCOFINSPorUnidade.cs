/*
 * Per-unit PIS/COFINS value: IValor from the IPI namespace plus a unit value.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
    public interface IPISCOFINSPorUnidade : IValor
    {
        decimal ValorUnidade { get; }
    }
}
