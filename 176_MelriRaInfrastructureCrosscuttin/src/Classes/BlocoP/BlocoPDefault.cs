/*
 * Holds the P block's opening and closing records; CriarRegistroP990 seeds QTD_LIN_P from the
 * opener's Contador.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoP;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoP
{
    public class BlocoPDefault : IBlocoP
    {
        public virtual IRegistroP001 RegistroP001 { get; set; }

        public virtual void CriarRegistroP001()
        {
            RegistroP001 = new RegistroP001Default();
        }

        public virtual IRegistroP990 RegistroP990 { get; set; }

        public virtual void CriarRegistroP990()
        {
            // CriarRegistroP001 must have run first, because a null RegistroP001 throws
            // NullReferenceException here.
            RegistroP990 = new RegistroP990Default
                       {
                           QTD_LIN_P = RegistroP001.Contador
                       };
        }
    }
}
