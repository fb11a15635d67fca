namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Cresol Confederação (BcoCresol). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoCresol : AbstractBanco
    {
        public BancoCresol() : base(Bancos.BcoCresol, "1", "Cresol Confederação")
        {
        }
    }
}
