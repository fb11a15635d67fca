/*
 * Builds the "Autenticação Mercado Livre" main-menu item with a Secundario classification and the
 * names "MercadoLivreModulo" and "MercadosLivresView". It uses the same IconeMercadoLivre type as
 * the Mercado Livre orders item.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class MercadoLivreItemMenuPrincipal : ItemMenuPrincipal
    {
        public MercadoLivreItemMenuPrincipal(IGrupo grupo, ITilesService tilesServicer, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeMercadoLivre(), "Autenticação Mercado Livre", "MercadoLivreModulo", "MercadosLivresView", tilesServicer, acessoRapidoService)
        {
        }
    }
}
