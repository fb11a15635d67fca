namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// HSBC Bank Brasil S.A. (Hsbc). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoHsbc : AbstractBanco
    {
        public BancoHsbc() : base(Bancos.Hsbc, "1", "HSBC Bank Brasil S.A.")
        {
        }
    }
}
