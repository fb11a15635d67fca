/*
 * Holds a vehicle of a person: plate, Antt value, and its Uf both as object and as id, linked to
 * the person by PessoaId.
 */
using TalriBex.ServiceG5.Objects.Ufs;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
	public class Veiculo
	{
		public int Id { get; set; }
		public string Placa { get; set; }
		public string Antt { get; set; }
		public Uf Uf { get; set; }
		public int UfId { get; set; }
		public int PessoaId { get; set; }
	}
}
