namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Banco Intermedium S.A. (BcoIntermedium). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoIntermedium : AbstractBanco
    {
        public BancoIntermedium() : base(Bancos.BcoIntermedium, "9", "Banco Intermedium S.A.")
        {
        }
    }
}
