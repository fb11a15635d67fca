/*
 * Holds a process-wide city list and answers lookups by code or by name and UF. SetarCidades must
 * run before either lookup.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base
{
	public class CidadeBase
	{
		private static IEnumerable<Cidades> _cidades;

		public static void SetarCidades(IEnumerable<Cidades> cidades)
		{
			_cidades = cidades;
		}

		public static Cidades ObterCidadePorCodigo(string codigo)
		{
			return _cidades.FirstOrDefault(c => c.CodCidade == codigo);
		}

		public static Cidades ObterCidadePorNomeEUf(string cidade, string uf)
		{
			// Only the searched name is de-accented and uppercased, so stored names must already
			// be in that form; the UF must match exactly, and no match gives null.
			return _cidades.FirstOrDefault(c => c.Cidade == cidade.RemoverAcentos().ToUpper() && c.Uf == uf);
		}
	}
}
