/*
 * Group named "Entradas" whose colour object is built from the colour code passed in.
 */
namespace Otus.Modulo.Menus.Models.Menus.Grupo
{
	using Infraestrutura.Models.Cores;

	public class Entrada : GrupoBase
	{
		#region Construtores

		public Entrada(string codigoCor)
		{
			Cor = new CorEntrada(codigoCor);
		}

		#endregion

		#region Propriedades

		public override string Descricao => "Entradas";

		#endregion
	}
}
