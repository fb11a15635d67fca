/*
 * Group named "Saídas" whose colour object is built from the colour code passed in.
 */
namespace Otus.Modulo.Menus.Models.Menus.Grupo
{
	using Infraestrutura.Models.Cores;

	public class Saida : GrupoBase
	{
		#region Construtores

		public Saida(string codigoCor)
		{
			Cor = new CorSaida(codigoCor);
		}

		#endregion

		#region Propriedades

		public override string Descricao => "Saídas";

		#endregion
	}
}
