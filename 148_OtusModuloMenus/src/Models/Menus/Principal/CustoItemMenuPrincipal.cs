/*
 * Menu item with no logic of its own; ItemMenuPrincipal receives fixed values plus the caller's
 * group and services.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
	public class CustoItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// No eighth string is passed.
		/// </summary>
		public CustoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeCusto(), "Custos", "CustoModulo", "CustosView", tilesService, acessoRapidoService)
		{ }
	}
}
