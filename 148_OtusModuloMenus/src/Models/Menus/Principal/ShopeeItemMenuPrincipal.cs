/*
 * Menu item forwarding the caller's group and services to ItemMenuPrincipal with fixed values.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class ShopeeItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Uses the same IconeShopee type as PedidoShopeeItemMenuPrincipal.
		/// </summary>
		public ShopeeItemMenuPrincipal(IGrupo grupo, ITilesService tilesServicer, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeShopee(), "Autenticação Shopee", "ShopeeModulo", "ShopeesView", tilesServicer, acessoRapidoService)
        { }
    }
}
