/*
 * Presumed-credit formula option for the net item total, passing fixed code 1 and its label
 * upward.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido
{
    public class CreditoPresumidoTotalLiquidoItem : FormulaCreditoPresumido
    {
        public CreditoPresumidoTotalLiquidoItem() : base(1, "Total líquido")
        { }
    }
}
