/*
 * Keeps the opening and closing records of block F; CriarRegistroF001 must run first because
 * CriarRegistroF990 dereferences RegistroF001.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoF;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoF
{
    public class BlocoFDefault : IBlocoF
    {
        #region Implementation of IBlocoF

        public virtual IRegistroF001 RegistroF001 { get; set; }

        public virtual void CriarRegistroF001()
        {
            RegistroF001 = new RegistroF001Default();
        }

        public virtual IRegistroF990 RegistroF990 { get; set; }

        public virtual void CriarRegistroF990()
        {
            // F990 then reports F001's count plus its own Contador; for example, 5 from F001 gives
            // QTD_LIN_F of 5 plus F990's count.
            RegistroF990 = new RegistroF990Default() { QTD_LIN_F = RegistroF001.Contador };
        }

        #endregion
    }
}
