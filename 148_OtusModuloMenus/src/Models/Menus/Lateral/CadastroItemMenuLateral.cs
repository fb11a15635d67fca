/*
 * Side-menu entry for the Cadastro group and its icon; the base fills it with the modules the
 * selected profile may view.
 */
namespace Otus.Modulo.Menus.Models.Menus.Lateral
{
	using Grupo;
	using Infraestrutura.Interfaces;
	using Models.Icones;
	using Services;

	public class CadastroItemMenuLateral : ItemMenuLateral
	{
		#region Construtores

		public CadastroItemMenuLateral(ISessao sessao, ITilesService tilesService, DalroTorRapidoService acessoRapidoService, string codigoCor) : base(new Cadastro(codigoCor), new IconeCadastro(), sessao, tilesService, acessoRapidoService)
		{ }

		#endregion
	}
}
