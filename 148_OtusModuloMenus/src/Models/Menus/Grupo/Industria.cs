/*
 * Group named "Indústria" whose colour object is built from the colour code passed in.
 */
namespace Otus.Modulo.Menus.Models.Menus.Grupo
{
	using Infraestrutura.Models.Cores;

	public class Industria : GrupoBase
	{
		#region Construtores

		public Industria(string codigoCor)
		{
			Cor = new CorIndustria(codigoCor);
		}

		#endregion

		#region Propriedades

		public override string Descricao => "Indústria";

		#endregion
	}
}
