/*
 * Presumed-credit formula option for the calculation base, passing fixed code 2 and its label to
 * the shared base.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido
{
    public class CreditoPresumidoBaseCalculo : FormulaCreditoPresumido
    {
        public CreditoPresumidoBaseCalculo() : base(2, "Base de cálculo")
        { }
    }
}
