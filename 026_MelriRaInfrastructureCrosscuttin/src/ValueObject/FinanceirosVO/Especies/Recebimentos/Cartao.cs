namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos
{
    /// <summary>
    /// A credit or debit card.
    /// </summary>
    public class Cartao : EspecieRecebimento
    {
        public Cartao() : base(3, "Cartão")
        {
        }
    }
}
