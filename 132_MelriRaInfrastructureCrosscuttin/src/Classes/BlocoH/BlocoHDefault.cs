using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoH
{
	/// <summary>
	/// Bloco H Inventário Físico 
	/// Abertura do Bloco H
	/// </summary>
	public class BlocoHDefault : IBlocoH
	{
		/// <summary>
		/// REGISTRO H001: Abertura do Bloco H
		/// </summary>
		public virtual IRegistroH001 RegistroH001 { get; set; }

		public virtual void CriarRegistroH001()
		{
			RegistroH001 = new RegistroH001Default();
		}

		/// <summary>
		/// REGISTRO H990: Encerramento do Bloco H
		/// </summary>
		public virtual IRegistroH990 RegistroH990 { get; set; }

		public virtual void CriarRegistroH990()
		{
			// Takes the H001 count at this moment, so CriarRegistroH001 must already have run and
			// all H005 data must already be added; records added later are not counted.
			RegistroH990 = new RegistroH990Default { QTD_LIN_H = RegistroH001.Contador };
		}
	}
}
