/*
 * Holds block K's opening (K001) and closing (K990) records. CriarRegistroK001 must run before
 * CriarRegistroK990, because the closing record copies the opening record's line count into
 * QTD_LIN_K.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    public class BlocoKDefault : IBlocoK, IBloco
    {
        public virtual IRegistroK001 RegistroK001 { get; set; }

        public virtual void CriarRegistroK001()
        {
            RegistroK001 = new RegistroK001Default();
        }

        public virtual IRegistroK990 RegistroK990 { get; set; }

        /// <summary>
        /// Reads RegistroK001.Contador at call time, so K010 and K100 children added later are not
        /// reflected in QTD_LIN_K. If K001 was never created, this throws.
        /// </summary>
        public virtual void CriarRegistroK990()
        {
            RegistroK990 = new RegistroK990Default
            {
                QTD_LIN_K = RegistroK001.Contador
            };
        }
    }
}
