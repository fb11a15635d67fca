/*
 * Turns an integer formula code into a new presumed-credit formula object, using the code
 * constants declared in FormulasCreditoPresumido; every call builds a fresh instance.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido
{
    public class FormulaCreditoPresumidoFactory
    {
        public virtual FormulaCreditoPresumido Criar(int codigo)
        {
            switch (codigo)
            {
                case (FormulasCreditoPresumido.CreditoPresumidoBaseCalculo):
                    return new CreditoPresumidoBaseCalculo();
                case (FormulasCreditoPresumido.CreditoPresumidoValorIcms):
                    return new CreditoPresumidoValorIcms();
                case (FormulasCreditoPresumido.CreditoPresumidoTotalBruto):
                    return new CreditoPresumidoTotalBrutoItem();           
                // Any code not matched above, including 1 and unknown values such as 0 or 99,
                // falls through to CreditoPresumidoTotalLiquidoItem, so this method never returns
                // null.
                default:
                     return new CreditoPresumidoTotalLiquidoItem();
            }
        }
    }
}
