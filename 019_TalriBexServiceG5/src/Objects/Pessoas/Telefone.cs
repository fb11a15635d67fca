/*
 * Holds one phone number of a person, with kind, extension and contact, found by PessoaId; Tipo
 * names Types.Telefone in full because this class has the same name.
 */
namespace TalriBex.ServiceG5.Objects.Pessoas
{
	public class Telefone
	{
		public int Id { get; set; }

		public Types.Telefone Tipo { get; set; }
		public string Numero { get; set; }
		public string Ramal { get; set; }
		public string Contato { get; set; }

		public int PessoaId { get; set; }
	}
}
