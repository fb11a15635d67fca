/*
 * Menu item that forwards the caller's group and services to ItemMenuPrincipal with fixed
 * classification, icon and string values.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class FarmaciaPopularItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// No eighth string; the body adds nothing after the base call.
        /// </summary>
        public FarmaciaPopularItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeFarmaciaPopular(), "Farmácia Popular", "FarmaciaPopularModulo", "FarmaciasPopularesView", tilesService, acessoRapidoService)
        { }
    }
}
