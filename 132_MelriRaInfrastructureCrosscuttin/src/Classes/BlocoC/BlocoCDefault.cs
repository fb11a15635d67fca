/*
 * Builds the C block's opening and closing records. The three derived classes change only which
 * C001 implementation is installed. All of them share the inherited C990 creation, which copies
 * C001's count.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class BlocoCDefault : IBlocoC
    {
        public virtual IRegistroC001 RegistroC001 { get; set; }

        public virtual void CriarRegistroC001()
        {
            RegistroC001 = new RegistroC001Default();
        }

        public virtual IRegistroC990 RegistroC990 { get; set; }

        /// <summary>
        /// This reads RegistroC001.Contador once, so QTD_LIN_C is a snapshot and later changes to
        /// C001 are not reflected. If CriarRegistroC001 has not run yet, the property is still null
        /// and this throws NullReferenceException.
        /// </summary>
        public virtual void CriarRegistroC990()
        {
            RegistroC990 = new RegistroC990Default()
            {
                QTD_LIN_C = RegistroC001.Contador
            };
        }
    }

    public class BlocoCVersao013 : BlocoCDefault
    {
        public override void CriarRegistroC001()
        {
            RegistroC001 = new RegistroC001Versao013();
        }
    }

    public class BlocoCVersao014 : BlocoCVersao013
    {
        public override void CriarRegistroC001()
        {
            RegistroC001 = new RegistroC001Versao014();
        }
    }

    public class BlocoCVersao016 : BlocoCVersao014
    {
        public override void CriarRegistroC001()
        {
            RegistroC001 = new RegistroC001Versao016();
        }
    }
}
