/*
 * Group named "Financeiro" whose colour object is built from the colour code passed to its
 * constructor.
 */
namespace Otus.Modulo.Menus.Models.Menus.Grupo
{
	using Infraestrutura.Models.Cores;

	public class Financeiro : GrupoBase
	{
		#region Construtores

		public Financeiro(string codigoCor)
		{
			Cor = new CorFinanceiro(codigoCor);
		}

		#endregion

		#region Propriedades

		public override string Descricao => "Financeiro";

		#endregion
	}
}
