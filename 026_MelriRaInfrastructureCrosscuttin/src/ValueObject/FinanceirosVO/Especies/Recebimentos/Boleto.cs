namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos
{
    /// <summary>
    /// An invoice paid later, by bank slip or otherwise.
    /// </summary>
    public class Boleto : EspecieRecebimento
    {
        public Boleto() : base(8, "Fatura a prazo")
        {
        }
    }
}
