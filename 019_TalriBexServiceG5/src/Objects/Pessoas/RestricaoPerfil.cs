/*
 * Stores a restriction value as an int for one Modulo.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
	public class RestricaoPerfil
	{
		public int Id { get; set; }
		public Modulo Modulo { get; set; }
		public int Restricao { get; set; }
	}
}
