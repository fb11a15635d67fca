/*
 * Builds the "CTRC" main-menu item, giving ItemMenuPrincipal a Secundario classification, an
 * IconeCtrc and the names "MovimentacaoCtrcModulo" and "MovimentacoesCtrcView", and forwarding
 * grupo and both services.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class MovimentacaoCtrcItemMenuPrincipal : ItemMenuPrincipal
    {
        public MovimentacaoCtrcItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeCtrc(), "CTRC", "MovimentacaoCtrcModulo", "MovimentacoesCtrcView", tilesService, acessoRapidoService)
        {
        }
    }
}
