namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Banco do Brasil S.A. (BancoDoBrasil). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoBrasil : AbstractBanco
    {
        public BancoBrasil() : base(Bancos.BancoDoBrasil, "9", "Banco do Brasil S.A.")
        {
        }
    }
}
