namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    /// <summary>
    /// Tipo de título de crédito
    /// </summary>
    public enum TipoDeTituloDeCredito
    {
        /// <summary>
        /// Duplicata
        /// </summary>
        Duplicata = 0,

        /// <summary>
        /// Cheque
        /// </summary>
        Cheque = 1,

        /// <summary>
        /// Promissória
        /// </summary>
        Promissoria = 2,

        /// <summary>
        /// Recibo
        /// </summary>
        Recibo = 3,

        /// <summary>
        /// Outros
        /// </summary>
        Outros = 99
    }
}
