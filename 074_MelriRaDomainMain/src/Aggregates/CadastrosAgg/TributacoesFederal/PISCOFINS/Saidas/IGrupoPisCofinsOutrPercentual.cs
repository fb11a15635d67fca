/*
 * Percentage-based Outr PIS/COFINS group; its five members match IGrupoPisCofinsAliq exactly, yet
 * the two interfaces are unrelated types.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas
{
    public interface IGrupoPisCofinsOutrPercentual
    {
        ICSTPISCOFINS CstPISCOFINS { get; }
        decimal Percentual { get; }
        decimal PercentualBaseCalculo { get; }
        decimal Valor { get; }
        decimal ValorBaseCalculo { get; }
    }
}
