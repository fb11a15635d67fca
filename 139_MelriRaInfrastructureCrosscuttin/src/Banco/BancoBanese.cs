namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Banco do Estado de Sergipe S.A. (BancoDoEstadoDeSergipe). Its remittance and return files follow the FEBRABAN CNAB 240 layout.
    /// </summary>
    public class BancoBanese : AbstractBanco
    {
        public BancoBanese() : base(Bancos.BancoDoEstadoDeSergipe, "1", "Banco do Estado de Sergipe S.A.")
        {
        }
    }
}
