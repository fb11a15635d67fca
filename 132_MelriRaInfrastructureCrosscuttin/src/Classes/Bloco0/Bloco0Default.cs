/*
 * Builds block 0 from an opening 0000 record and a closing 0990 record. The 0990 record's
 * QTD_LIN_0 is read from Registro0000.Contador once, at the moment it is created. So
 * CriarRegistro0000, and the whole 0000 subtree, must be complete before CriarRegistro0990 runs.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Bloco0Default : IBloco0
    {
        #region Campos do Bloco0

        public virtual IRegistro0000 Registro0000 { get; set; }

        public virtual void CriarRegistro0000()
        {
            Registro0000 = new Registro0000Default();
        }

        public virtual IRegistro0990 Registro0990 { get; set; }

        public virtual void CriarRegistro0990()
        {
            Registro0990 = new Registro0990Default {QTD_LIN_0 = Registro0000.Contador};
        }

        #endregion
    }
}
