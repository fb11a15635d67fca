/*
 * Bank deposit as a receiving kind with code 6, which payment kind 11 settles as.
 */
namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos
{
    /// <summary>
    /// A bank deposit.
    /// </summary>
    public class DepositoBancario : EspecieRecebimento
    {
        public DepositoBancario() : base(6, "Depósito bancário")
        {
        }
    }
}
