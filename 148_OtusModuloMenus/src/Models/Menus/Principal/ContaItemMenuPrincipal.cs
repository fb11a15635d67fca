/*
 * Menu item that forwards its group and services to ItemMenuPrincipal with a Secundario
 * classification and fixed strings.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
	public class ContaItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Seven-argument form; nothing runs after the base call.
        /// </summary>
        public ContaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeConta(), "Contas", "ContaModulo", "ContasView", tilesService, acessoRapidoService)
        { }
    }
}
