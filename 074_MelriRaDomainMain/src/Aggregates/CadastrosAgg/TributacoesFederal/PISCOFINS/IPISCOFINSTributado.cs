/*
 * Taxed PIS/COFINS: value, rate and base; PercentualBaseCalculo restates the member that
 * IValorBaseCalculo already declares.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
    public interface IPISCOFINSTributado : IValor, IAliquota, IValorBaseCalculo
    {
        decimal PercentualBaseCalculo { get; }
    }
}
