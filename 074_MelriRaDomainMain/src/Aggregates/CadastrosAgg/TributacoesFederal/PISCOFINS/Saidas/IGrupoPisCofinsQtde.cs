/*
 * Quantity-based PIS/COFINS group with the code, quantity, value and unit value; a class with
 * those four public properties satisfies both quantity groups.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas
{
    public interface IGrupoPisCofinsQtde
    {
        ICSTPISCOFINS CstPISCOFINS { get; }
        decimal Quantidade { get; }
        decimal Valor { get; }
        decimal ValorUnidade { get; }
    }
}
