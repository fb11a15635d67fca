namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Banco Safra S.A. (BancoSafra). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoSafra : AbstractBanco
    {
        public BancoSafra() : base(Bancos.BancoSafra, "7", "Banco Safra S.A.")
        {
        }
    }
}
