/*
 * Group named "Auxiliares"; its colour comes from the given code, and ItemMenuLateral treats it
 * specially.
 */
namespace Otus.Modulo.Menus.Models.Menus.Grupo
{
	using Infraestrutura.Models.Cores;

	public class Auxiliar : GrupoBase
	{
		#region Construtores

		public Auxiliar(string codigoCor)
		{
			Cor = new CorAuxiliares(codigoCor);
		}

		#endregion

		#region Propriedades

		public override string Descricao => "Auxiliares";

		#endregion
	}
}
