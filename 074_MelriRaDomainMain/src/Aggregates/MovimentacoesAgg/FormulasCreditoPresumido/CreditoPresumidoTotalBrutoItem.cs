/*
 * Presumed-credit formula option for the gross item total, passing fixed code 4 and its label
 * upward.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido
{
    public class CreditoPresumidoTotalBrutoItem : FormulaCreditoPresumido
    {
        public CreditoPresumidoTotalBrutoItem() : base(4, "Total bruto")
        { }
    }
}
