/*
 * Holds the M block's opening and closing records; CriarRegistroM990 seeds QTD_LIN_M from the
 * opener's Contador.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoM
{
    public class BlocoMDefault : IBlocoM
    {
        public virtual IRegistroM001 RegistroM001 { get; set; }

		public virtual void CriarRegistroM001()
        {
            RegistroM001 = new RegistroM001Default();
        }

        public virtual IRegistroM990 RegistroM990 { get; set; }

		public virtual void CriarRegistroM990()
        {
            // CriarRegistroM001 must have run first, because a null RegistroM001 throws
            // NullReferenceException here.
            RegistroM990 = new RegistroM990Default
                       {
                           QTD_LIN_M = RegistroM001.Contador
                       };
        }
    }
}
