/*
 * Cash as a receiving kind with code 1; payment kind 1 settles as it.
 */
namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos
{
    /// <summary>
    /// Cash.
    /// </summary>
    public class Dinheiro : EspecieRecebimento
    {
        public Dinheiro() : base(1, "Dinheiro")
        {
        }
    }
}
