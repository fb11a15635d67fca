/*
 * Holds a login user with name, alternate access, password and person id; the constructor starts
 * Permissoes as an empty list, so it can be added to right away.
 */
using System.Collections.Generic;

using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
	public class Usuario
	{
		public Usuario()
		{
			Permissoes = new List<Permissao>();
		}

		public int Id { get; set; }
		public string NomeUsuario { get; set; }
		public string AcessoAlternativo { get; set; }
		public string Senha { get; set; }

		public int IdPessoa { get; set; }

		public IList<Permissao> Permissoes { get; set; }
	}
}
