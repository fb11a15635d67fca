using MelriRa.Infrastructure.Crosscutting.File;
using System; using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA
{
	/// <summary>
	/// Registro A010: Identificação do estabelecimento
	/// </summary>
	public interface IRegistroA010 : IRegistro
	{
		/// <summary>
		/// 02 - CNPJ C 14 - N CNPJ do estabelecimento.
		/// </summary>
		string CNPJ { get; set; }

		/// <summary>
		/// Service invoice records of this establishment. The list property is settable, like the
		/// other child lists.
		/// </summary>
		List<IRegistroA100> RegistroA100 { get; set; }

		/// <summary>
		/// Returns a new service invoice record for this establishment.
		/// </summary>
		IRegistroA100 CriarRegistroA100();

		/// <summary>
		/// Appends a service invoice record to RegistroA100.
		/// </summary>
		void AdicionarRegistroA100(IRegistroA100 registroA100);
	}
}
