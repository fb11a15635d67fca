/*
 * Entry PIS/COFINS rate group: the CstPISCOFINS code plus percentage, base percentage, value and
 * base value, all read-only.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas
{
    public interface IGrupoPisCofinsAliq
    {
        ICSTPISCOFINS CstPISCOFINS { get; }
        decimal Percentual { get; }
        decimal PercentualBaseCalculo { get; }
        decimal Valor { get; }
        decimal ValorBaseCalculo { get; }
    }
}
