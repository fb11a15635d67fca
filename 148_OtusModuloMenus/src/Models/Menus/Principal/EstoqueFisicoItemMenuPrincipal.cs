/*
 * Menu item with an empty constructor body; ItemMenuPrincipal gets a Secundario classification,
 * its icon and three literals.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
	public class EstoqueFisicoItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Only the group and services vary.
		/// </summary>
		public EstoqueFisicoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeEstoqueFisico(), "Estoques físicos", "EstoqueFisicoModulo", "EstoquesFisicosView", tilesService, acessoRapidoService)
		{ }
	}
}
