/*
 * Identifies a country by its BACEN code next to its own Id.
 */
namespace TalriBex.ServiceG5.Objects.Paises
{
	public class Pais
	{
		public int Id { get; set; }
		public int CodigoBacen { get; set; }
	}
}
