/*
 * Menu item whose constructor passes a Secundario classification, its own icon and three fixed
 * strings to the ItemMenuPrincipal base.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
	public class CardapioItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// The caller supplies only the group and the two services.
        /// </summary>
        public CardapioItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeCardapio(), "Cardápios", "CardapioModulo", "CardapiosView", tilesService, acessoRapidoService)
        { }
    }
}
