namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Credisis Central de Cooperativas de Crédito (BcoCredisis). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoCredisis : AbstractBanco
    {
        public BancoCredisis() : base(Bancos.BcoCredisis, "3", "Credisis Central de Cooperativas de Crédito")
        {
        }
    }
}
