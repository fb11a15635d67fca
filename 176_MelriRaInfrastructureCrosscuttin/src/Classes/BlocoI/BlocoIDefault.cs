/*
 * Keeps the opening and closing records of block I; CriarRegistroI001 must run first because
 * CriarRegistroI990 dereferences RegistroI001.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoI;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoI
{
    public class BlocoIDefault : IBlocoI
    {
        #region Implementation of IBlocoI

        public virtual IRegistroI001 RegistroI001 { get; set; }

        public virtual void CriarRegistroI001()
        {
            RegistroI001 = new RegistroI001Default();
        }

        public virtual IRegistroI990 RegistroI990 { get; set; }

        public virtual void CriarRegistroI990()
        {
            // Since I001 has no children, this passes I001's own Contador, and QTD_LIN_I adds
            // I990's count when read.
            RegistroI990 = new RegistroI990Default() { QTD_LIN_I = RegistroI001.Contador };
        }

        #endregion
    }
}
