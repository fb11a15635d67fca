/*
 * Groups block 9's four records: the 9001 opener, the 9900 line template, and the 9990 and 9999
 * closing records.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco9;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco9
{
    public class Bloco9Default : IBloco9
    {
        /// <summary>
        /// All four records are created up front, so none is null on a new instance. The virtual
        /// setters allow versioned replacements.
        /// </summary>
        public Bloco9Default()
        {
            Registro9001 = new Registro9001Default();
            Registro9900 = new Registro9900Default();
            Registro9990 = new Registro9990Default();
            Registro9999 = new Registro9999Default();
        }

        public virtual IRegistro9001 Registro9001 { get; set; }
        public virtual IRegistro9900 Registro9900 { get; set; }
        public virtual IRegistro9990 Registro9990 { get; set; }
        public virtual IRegistro9999 Registro9999 { get; set; }
    }
}
