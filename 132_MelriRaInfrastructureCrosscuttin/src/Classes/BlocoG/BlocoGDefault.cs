/*
 * Holds block G's opening and closing records; CriarRegistroG990 reads RegistroG001.Contador, so
 * CriarRegistroG001 and all child additions must happen first, or the count is a null dereference
 * or stale.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoG
{
	public class BlocoGDefault : IBlocoG
	{
		public virtual IRegistroG001 RegistroG001 { get; set; }
		public virtual void CriarRegistroG001() => RegistroG001 = new RegistroG001Default();

		public virtual IRegistroG990 RegistroG990 { get; set; }
		public virtual void CriarRegistroG990() => RegistroG990 = new RegistroG990Default { QTD_LIN_G = RegistroG001.Contador };
	}

}
