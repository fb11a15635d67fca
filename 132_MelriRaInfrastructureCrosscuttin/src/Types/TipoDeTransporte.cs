namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    /// <summary>
    /// Tipo de transporte
    /// </summary>
    public enum TipoDeTransporte
    {
        /// <summary>
        /// Rodoviário
        /// </summary>
        Rodoviario = 0,

        /// <summary>
        /// Ferroviário
        /// </summary>
        Ferroviario = 1,

        /// <summary>
        /// Rodoferroviário
        /// </summary>
        RodoFerroviario = 2,

        /// <summary>
        /// Aquaviário
        /// </summary>
        Aquaviario = 3,

        /// <summary>
        /// Dutoviário
        /// </summary>
        Dutoviario = 4,

        /// <summary>
        /// Aéreo
        /// </summary>
        Aereo = 5,

        /// <summary>
        /// Outros
        /// </summary>
        Outros = 9
    }
}
