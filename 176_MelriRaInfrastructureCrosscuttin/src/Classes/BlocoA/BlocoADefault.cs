/*
 * Builds block A's opening A001 and closing A990 records, with the A990 line total taken from
 * A001.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoA
{
    public class BlocoADefault : IBlocoA
    {
        public virtual IRegistroA001 RegistroA001 { get; set; }
        public virtual void CriarRegistroA001()
        {
            RegistroA001 = new RegistroA001Default();
        }

        public virtual IRegistroA990 RegistroA990 { get; set; }
        public virtual void CriarRegistroA990()
        {
            // RegistroA001 must already exist here. Its Contador is read at this moment, so A010
            // records added afterwards do not change the value passed in.
            RegistroA990 = new RegistroA990Default{QTD_LIN_A = RegistroA001.Contador};
        }
    }
}
