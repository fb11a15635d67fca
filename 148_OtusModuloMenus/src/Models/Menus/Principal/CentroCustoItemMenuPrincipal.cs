/*
 * Menu item built entirely by its base: the constructor only chooses the Secundario
 * classification, icon and literal strings passed to ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class CentroCustoItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// No state or logic is added after the base call.
        /// </summary>
        public CentroCustoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeCentroCusto(), "Centro de custos", "CentroCustoModulo", "CentrosCustoView", tilesService, acessoRapidoService)
        { }
    }
}
