namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Caixa Econômica Federal (CaixaEconomica). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoCaixa : AbstractBanco
    {
        public BancoCaixa() : base(Bancos.CaixaEconomica, "0", "Caixa Econômica Federal")
        {
        }
    }
}
