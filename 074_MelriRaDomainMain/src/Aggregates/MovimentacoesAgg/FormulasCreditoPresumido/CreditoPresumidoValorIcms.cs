/*
 * Presumed-credit formula option for the ICMS value, passing fixed code 3 and its label upward.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido
{
    public class CreditoPresumidoValorIcms : FormulaCreditoPresumido
    {
        public CreditoPresumidoValorIcms() : base(3, "Valor ICMS")
        { }
    }
}
