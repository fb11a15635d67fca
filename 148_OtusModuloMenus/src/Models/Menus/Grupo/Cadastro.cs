/*
 * Group named "Cadastros" whose colour object is built from the colour code passed in.
 */
namespace Otus.Modulo.Menus.Models.Menus.Grupo
{
	using Infraestrutura.Models.Cores;

	public class Cadastro : GrupoBase
	{
		#region Construtores

		public Cadastro(string codigoCor)
		{
			Cor = new CorCadastro(codigoCor);
		}

		#endregion

		#region Propriedades

		public override string Descricao => "Cadastros";

		#endregion
	}
}
