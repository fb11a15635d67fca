namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Banco Santander (Brasil) S.A. (Santander). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoSantander : AbstractBanco
    {
        public BancoSantander() : base(Bancos.Santander, "7", "Banco Santander (Brasil) S.A.")
        {
        }
    }
}
