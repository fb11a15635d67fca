/*
 * Declares record C110, a COD_INF code with TXT_COMPL text. It owns three independent child lists,
 * C113, C114 and C115, each fed by its own Criar or Adicionar method.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
	public interface IRegistroC110 : File.IRegistro
	{
		string COD_INF { get; set; }
		string TXT_COMPL { get; set; }

		List<IRegistroC113> RegistroC113 { get; set; }
		IRegistroC113 CriarRegistroC113();
		void AdicionarRegistroC113(IRegistroC113 registroC113);

		List<IRegistroC114> RegistroC114 { get; set; }
		IRegistroC114 CriarRegistroC114();
		void AdicionarRegistroC114(IRegistroC114 registroC114);

		List<IRegistroC115> RegistroC115 { get; set; }
		IRegistroC115 CriarRegistroC115();
		void AdicionarRegistroC115(IRegistroC115 registroC115);
	}
}
