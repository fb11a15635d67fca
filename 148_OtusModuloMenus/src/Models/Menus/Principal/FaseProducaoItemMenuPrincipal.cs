/*
 * Menu item whose only code is a constructor passing fixed values to ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class FaseProducaoItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Secundario classification; group and services pass through from the caller.
        /// </summary>
        public FaseProducaoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeFaseProducao(), "Fases de produção", "FaseProducaoModulo", "FasesProducaoView", tilesService, acessoRapidoService)
        { }
    }
}
