/*
 * Assembles block B from an opening B001 record and a closing B990 record whose QTD_LIN_B copies
 * B001's line count.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoB
{
    public class BlocoBDefault : IBlocoB
    {
        public IRegistroB001 RegistroB001 { get; set; }
        public void CriarRegistroB001()
        {
            RegistroB001 = new RegistroB001Default();
        }

        public IRegistroB990 RegistroB990 { get; set; }
        public void CriarRegistroB990()
        {
            // CriarRegistroB001 must run first or this throws; the count is read once here, so
            // records added to B001 afterwards are not reflected.
            RegistroB990 = new RegistroB990Default
            {
                QTD_LIN_B = RegistroB001.Contador
            };
        }
    }
}
