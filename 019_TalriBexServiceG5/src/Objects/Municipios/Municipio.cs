/*
 * Identifies a municipality by IBGE code and its Uf. The constructor creates an empty Uf, so Uf is
 * not null on a new instance while UfId still starts at 0.
 */
using TalriBex.ServiceG5.Objects.Ufs;

namespace TalriBex.ServiceG5.Objects.Municipios
{
	public class Municipio
	{
		public Municipio()
		{
			Uf = new Uf();
		}
		
		public int Id { get; set; }
		public int CodigoIbge { get; set; }

		public Uf Uf { get; set; }
		public int UfId { get; set; }
	}
}
