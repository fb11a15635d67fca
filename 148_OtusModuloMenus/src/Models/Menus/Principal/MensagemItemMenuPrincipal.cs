/*
 * Builds the main-menu item labelled "Notificações", though the names it passes are
 * "MensagemModulo" and "MensagensView". The constructor adds a Secundario classification and an
 * IconeMensagem, and forwards grupo and both services.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class MensagemItemMenuPrincipal : ItemMenuPrincipal
    {
        public MensagemItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeMensagem(), "Notificações", "MensagemModulo", "MensagensView", tilesService, acessoRapidoService)
        {
        }
    }
}
