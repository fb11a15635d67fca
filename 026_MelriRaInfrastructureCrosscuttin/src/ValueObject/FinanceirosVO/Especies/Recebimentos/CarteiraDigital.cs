namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos
{
    /// <summary>
    /// A digital wallet or Pix payment.
    /// </summary>
    public class CarteiraDigital : EspecieRecebimento
    {
        public CarteiraDigital() : base(20, "Carteira digital")
        {
        }
    }
}
