namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Banco Daycoval S.A. (BcoDaycoval). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoDaycoval : AbstractBanco
    {
        public BancoDaycoval() : base(Bancos.BcoDaycoval, "2", "Banco Daycoval S.A.")
        {
        }
    }
}
