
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
    }
}
