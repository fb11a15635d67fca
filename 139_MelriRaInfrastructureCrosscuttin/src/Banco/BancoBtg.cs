namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Banco BTG Pactual S.A. (BTGPactual). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoBtg : AbstractBanco
    {
        public BancoBtg() : base(Bancos.BTGPactual, "1", "Banco BTG Pactual S.A.")
        {
        }
    }
}
