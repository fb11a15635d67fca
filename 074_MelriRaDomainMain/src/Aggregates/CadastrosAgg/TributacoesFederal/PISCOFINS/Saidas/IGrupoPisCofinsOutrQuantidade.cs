/*
 * Quantity-based Outr PIS/COFINS group: the CST code, quantity, value and unit value, the same
 * members that IGrupoPisCofinsQtde declares.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas
{
    public interface IGrupoPisCofinsOutrQuantidade
    {
        ICSTPISCOFINS CstPISCOFINS { get; }
        decimal Quantidade { get; }
        decimal Valor { get; }
        decimal ValorUnidade { get; }
    }
}
