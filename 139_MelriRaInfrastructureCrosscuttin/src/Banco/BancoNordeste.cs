namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Banco do Nordeste do Brasil S.A. (BancoDoNordeste). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoNordeste : AbstractBanco
    {
        public BancoNordeste() : base(Bancos.BancoDoNordeste, "3", "Banco do Nordeste do Brasil S.A.")
        {
        }
    }
}
