/*
 * Side-menu entry for the Saida group and icon; the base constructor builds its items from the
 * profile and allowed modules.
 */
namespace Otus.Modulo.Menus.Models.Menus.Lateral
{
	using Grupo;
	using Infraestrutura.Interfaces;
	using Models.Icones;
	using Services;

	public class SaidaItemMenuLateral : ItemMenuLateral
	{
		#region Construtores

		public SaidaItemMenuLateral(ISessao sessao, ITilesService tilesService, DalroTorRapidoService acessoRapidoService, string codigoCor)
			: base(new Saida(codigoCor), new IconeSaida(), sessao, tilesService, acessoRapidoService)
		{ }

		#endregion
	}
}
