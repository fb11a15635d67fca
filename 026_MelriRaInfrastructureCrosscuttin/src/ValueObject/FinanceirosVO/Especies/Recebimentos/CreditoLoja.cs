namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos
{
    /// <summary>
    /// Credit held at the store (exchange vouchers, agreements).
    /// </summary>
    public class CreditoLoja : EspecieRecebimento
    {
        public CreditoLoja() : base(5, "Crédito loja")
        {
        }
    }
}
