/*
 * Menu item that forwards fixed values to ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class FluxoCaixaItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Uses IconeFinanceiro, an icon type not named after this item, with a Secundario
        /// classification and three literal strings.
        /// </summary>
        public FluxoCaixaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeFinanceiro(), "Fluxo de caixa", "FluxoCaixaModulo", "FluxosCaixaView", tilesService, acessoRapidoService)
        { }
    }
}
