/*
 * Process-wide country list, filled by SetarPaises before any lookup.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base
{
	public class PaisBase
	{
		private static IEnumerable<Paises> _paises;

		public static void SetarPaises(IEnumerable<Paises> paises)
		{
			_paises = paises;
		}

		public static Paises ObterPaisPorNome(string pais)
		{
			// A null or empty name returns the entry with BACEN code "1058"; otherwise the
			// de-accented, uppercased name must equal Descricao exactly, or the result is null.
			return !pais.IsNotNullOrEmpty() 
				? _paises.FirstOrDefault(x => x.CodBacen == "1058") 
				: _paises.FirstOrDefault(c => c.Descricao == pais.RemoverAcentos().ToUpper());
		}
	}
}
