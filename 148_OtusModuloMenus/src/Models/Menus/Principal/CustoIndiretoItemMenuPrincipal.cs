/*
 * Menu item that passes a Secundario classification, its icon and three literal strings to the
 * ItemMenuPrincipal base.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
	public class CustoIndiretoItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Only the group and services vary per instance.
		/// </summary>
		public CustoIndiretoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeCustoIndireto(), "Custos indiretos", "CustoIndiretoModulo", "CustosIndiretosView", tilesService, acessoRapidoService)
		{ }
	}
}
