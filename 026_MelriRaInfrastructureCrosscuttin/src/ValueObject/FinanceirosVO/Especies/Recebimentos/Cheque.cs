/*
 * Cheque as a receiving kind with code 2; a cash withdrawal may take it.
 */
namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos
{
    /// <summary>
    /// A cheque.
    /// </summary>
    public class Cheque : EspecieRecebimento
    {
        public Cheque() : base(2, "Cheque")
        {
        }
    }
}
