/*
 * Builds the "Ordens de serviço" main-menu item with a Secundario classification, an
 * IconeOrdemServico and the names "OrdemServicoModulo" and "OrdensServicoView". The tilesServicer
 * parameter is forwarded as the tiles service.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class OrdemServicoItemMenuPrincipal : ItemMenuPrincipal
    {
        public OrdemServicoItemMenuPrincipal(IGrupo grupo, ITilesService tilesServicer, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeOrdemServico(), "Ordens de serviço", "OrdemServicoModulo", "OrdensServicoView", tilesServicer, acessoRapidoService)
        {
        }
    }
}
