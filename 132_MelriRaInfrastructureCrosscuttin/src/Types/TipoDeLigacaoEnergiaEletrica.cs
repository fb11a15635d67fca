namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    /// <summary>
    /// Informa o tipo de ligação de energia elétrica
    /// </summary>
    public enum TipoDeLigacaoEnergiaEletrica
    {
        /// <summary>
        /// Values start at 1; default(0) is not a valid connection type.
        /// </summary>
        Monofasico = 1,
        Bifasico = 2,
        Trifasico = 3
    }
}
