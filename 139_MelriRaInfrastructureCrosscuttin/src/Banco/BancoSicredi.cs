namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Banco Cooperativo Sicredi S.A. (Sicredi). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoSicredi : AbstractBanco
    {
        public BancoSicredi() : base(Bancos.Sicredi, "X", "Banco Cooperativo Sicredi S.A.")
        {
        }
    }
}
