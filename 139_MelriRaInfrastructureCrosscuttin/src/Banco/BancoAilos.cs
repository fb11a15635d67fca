namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Cooperativa Central Ailos (BancoAilos). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoAilos : AbstractBanco
    {
        public BancoAilos() : base(Bancos.BancoAilos, "2", "Cooperativa Central Ailos")
        {
        }
    }
}
