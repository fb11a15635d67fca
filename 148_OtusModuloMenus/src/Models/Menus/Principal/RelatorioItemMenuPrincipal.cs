/*
 * Builds the "Relatórios" main-menu item as a Primario entry with the text
 * "Movimentações|Financeiro|E mais...", an IconeRelatorio and the names "RelatorioModulo" and
 * "RelatoriosView", forwarding grupo and both services.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class RelatorioItemMenuPrincipal : ItemMenuPrincipal
    {
        public RelatorioItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Primario("Movimentações|Financeiro|E mais..."), new IconeRelatorio(), "Relatórios", "RelatorioModulo", "RelatoriosView", tilesService, acessoRapidoService)
        {
        }
    }
}
