
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    /// <summary>
    /// Reduction Z data read back from the printer, apart from EcfDadosReducaoZ; it also keeps
    /// what some printers report beside the closing's counters and totals.
    /// </summary>
    public class EcfDadosRecuperadosReducaoZ : EcfDadosReducaoZ
    {
        #region CONSTRUTORES

        public EcfDadosRecuperadosReducaoZ()
        {
        }

        #endregion CONSTRUTORES

        /// <summary>
        /// The owner's CNPJ as the printer holds it.
        /// </summary>
        public string CNPJUsuario { get; set; }

        /// <summary>
        /// The day's ISS withheld at source, as the printer totals it.
        /// </summary>
        public decimal IssRetidoFonte { get; set; }

        /// <summary>
        /// The order number the printer gives the closing's payments record.
        /// </summary>
        public int OrdemPagamento { get; set; }

        /// <summary>
        /// The number the closing's record starts at in the printer's memory.
        /// </summary>
        public int NumeroInicioEpromReducao { get; set; }
    }
}
