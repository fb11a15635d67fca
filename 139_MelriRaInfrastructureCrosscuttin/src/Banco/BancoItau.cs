namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Itaú Unibanco S.A. (Itau). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoItau : AbstractBanco
    {
        public BancoItau() : base(Bancos.Itau, "7", "Itaú Unibanco S.A.")
        {
        }
    }
}
