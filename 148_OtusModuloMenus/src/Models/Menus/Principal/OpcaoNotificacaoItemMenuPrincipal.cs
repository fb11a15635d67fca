/*
 * Builds the main-menu item labelled "Opções de notificação ao solicitar garçom", giving
 * ItemMenuPrincipal a Secundario classification, an IconeOpcaoNotificacao and the names
 * "OpcaoNotificacaoModulo" and "OpcoesNotificacaoView". grupo and both services are forwarded.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class OpcaoNotificacaoItemMenuPrincipal : ItemMenuPrincipal
    {
        public OpcaoNotificacaoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeOpcaoNotificacao(), "Opções de notificação ao solicitar garçom", "OpcaoNotificacaoModulo", "OpcoesNotificacaoView", tilesService, acessoRapidoService)
        {
        }
    }
}
