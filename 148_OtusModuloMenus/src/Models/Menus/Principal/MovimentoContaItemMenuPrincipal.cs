/*
 * Builds the "Movimentações da conta" main-menu item as a Primario entry whose text
 * "Movimentações|Saldos|E mais..." separates its parts with "|". It also passes an
 * IconeMovimentoConta and the names "MovimentoContaModulo" and "MovimentosContaView".
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class MovimentoContaItemMenuPrincipal : ItemMenuPrincipal
    {
        public MovimentoContaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Primario("Movimentações|Saldos|E mais..."), new IconeMovimentoConta(), "Movimentações da conta", "MovimentoContaModulo", "MovimentosContaView", tilesService, acessoRapidoService)
        {
        }
    }
}
