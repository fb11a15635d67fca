/*
 * Holds the E block's E001 and E990 registers, built through virtual factory methods;
 * CriarRegistroE001 must run before CriarRegistroE990, which copies the E001's current Contador
 * into QTD_LIN_E and would throw on a null RegistroE001.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class BlocoEDefault: IBlocoE
    {
        public virtual IRegistroE001 RegistroE001 { get; set; }

        public virtual void CriarRegistroE001()
        {
            RegistroE001 = new RegistroE001Default();
        }

        public virtual IRegistroE990 RegistroE990 { get; set; }

        public virtual void CriarRegistroE990()
        {
            RegistroE990 = new RegistroE990Default { QTD_LIN_E = RegistroE001.Contador };
        }
    }
}
