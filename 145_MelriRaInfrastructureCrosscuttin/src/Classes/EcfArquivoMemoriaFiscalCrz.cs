/*
 * Fiscal-memory request bounded by a CRZ range; start and end may be equal.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfArquivoMemoriaFiscalCrz : EcfArquivoMemoriaFiscal
    {
        public int CrzInicial { get; set; }
        public int CrzFinal { get; set; }

        /// <summary>
        /// For example, 3..3 passes and 4..3 fails; unset values 0..0 pass.
        /// </summary>
        public override bool Valido => base.Valido && CrzFinal >= CrzInicial;
    }
}
