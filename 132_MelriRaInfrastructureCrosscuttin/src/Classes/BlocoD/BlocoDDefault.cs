/*
 * Holds the opening and closing records of block D. The closing record's QTD_LIN_D is built from
 * the opening record's Contador, so RegistroD001 must be set, for example by CriarRegistroD001,
 * before CriarRegistroD990 is called.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoD
{
    public class BlocoDDefault : IBlocoD
    {
        public virtual IRegistroD001 RegistroD001 { get; set; }

        public virtual void CriarRegistroD001()
        {
            RegistroD001 = new RegistroD001Default();
        }

        public virtual IRegistroD990 RegistroD990 { get; set; }

        public virtual void CriarRegistroD990()
        {
            // Contador is read once, here. Records counted by RegistroD001 after this call are not
            // reflected in the QTD_LIN_D already stored.
            RegistroD990 = new RegistroD990Default { QTD_LIN_D = RegistroD001.Contador };
        }
    }
}
