/*
 * Gift voucher as a receiving kind with code 12; payment kinds 5 and 23 settle as it.
 */
namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos
{
    /// <summary>
    /// A gift voucher.
    /// </summary>
    public class ValePresente : EspecieRecebimento
    {
        public ValePresente() : base(12, "Vale presente")
        {
        }
    }
}
