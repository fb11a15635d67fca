namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Unicred do Brasil (Unicred). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoUnicred : AbstractBanco
    {
        public BancoUnicred() : base(Bancos.Unicred, "1", "Unicred do Brasil")
        {
        }
    }
}
