/*
 * Builds block C from an opening C001 record and a closing C990 record whose line count is copied
 * from C001 at creation.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class BlocoCDefault : IBlocoC
    {
        public virtual IRegistroC001 RegistroC001 { get; set; }

        public virtual void CriarRegistroC001()
        {
            RegistroC001 = new RegistroC001Default();
        }

        public virtual IRegistroC990 RegistroC990 { get; set; }

        public virtual void CriarRegistroC990()
        {
            // C001 must already be created and filled, because its Contador is read once here; a
            // null C001 throws, and later additions are not reflected.
            RegistroC990 = new RegistroC990Default { QTD_LIN_C = RegistroC001.Contador };
        }
    }
}
