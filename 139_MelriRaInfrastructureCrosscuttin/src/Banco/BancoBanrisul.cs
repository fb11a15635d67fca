namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Banco do Estado do Rio Grande do Sul S.A. (Banrisul). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoBanrisul : AbstractBanco
    {
        public BancoBanrisul() : base(Bancos.Banrisul, "8", "Banco do Estado do Rio Grande do Sul S.A.")
        {
        }
    }
}
