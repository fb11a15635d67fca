/*
 * Builds the "Ordens de Produção" main-menu item as a Primario entry with four parts separated by
 * "|", ending with "E mais...". It also passes an IconeOrdemProducao and the names
 * "OrdemProducaoModulo" and "OrdensProducaoView".
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class OrdemProducaoItemMenuPrincipal : ItemMenuPrincipal
    {
        public OrdemProducaoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Primario("Produção|Controle de etapas|Desmontar|E mais..."), new IconeOrdemProducao(), "Ordens de Produção", "OrdemProducaoModulo", "OrdensProducaoView", tilesService, acessoRapidoService)
        {
        }
    }
}
