/*
 * Keeps the opening and closing records of block D; CriarRegistroD001 must run before
 * CriarRegistroD990, because the latter reads the opening record's line count.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoD
{
    public class BlocoDDefault : IBlocoD
    {
        #region Implementation of IBlocoD

        public virtual IRegistroD001 RegistroD001 { get; set; }

        public virtual void CriarRegistroD001()
        {
            RegistroD001 = new RegistroD001Default();
        }

        public virtual IRegistroD990 RegistroD990 { get; set; }

        public virtual void CriarRegistroD990()
        {
            // The count is read once, when this method runs, so D001 lines added afterward are not
            // included in it.
            RegistroD990 = new RegistroD990Default() { QTD_LIN_D = RegistroD001.Contador };
        }

        #endregion
    }
}
