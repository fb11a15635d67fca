namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    /// <summary>
    /// Período de apuração do IPI
    /// </summary>
    public enum PeriodoDeApuracaoDoIpi
    {
        /// <summary>
        /// Apuração mensal
        /// </summary>
        Mensal = 0,

        /// <summary>
        /// Apuração decendial
        /// </summary>
        Decendial = 1
    }
}
