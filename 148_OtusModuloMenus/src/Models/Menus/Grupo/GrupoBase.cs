/*
 * Base for menu groups, where subclasses supply the description and colour; DescricaoUnderLine
 * prefixes an underscore, so "Cadastros" becomes "_Cadastros".
 */
namespace Otus.Modulo.Menus.Models.Menus.Grupo
{
	using MelriRa.Infrastructure.Crosscutting.Interfaces;
	using Infraestrutura.Interfaces;

	public abstract class GrupoBase : IGrupo
	{
		#region Propriedades

		public abstract string Descricao { get; }
		public string DescricaoUnderLine => "_"+Descricao;
		public ICor Cor { get; set; }

		#endregion
	}
}
