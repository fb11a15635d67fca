/*
 * Menu item that forwards the caller's group and services to ItemMenuPrincipal together with fixed
 * classification, icon and strings.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class EncargoSocialItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Seven-argument form of the base constructor.
        /// </summary>
        public EncargoSocialItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeEncargoSocial(), "Encargos Sociais", "EncargoSocialModulo", "EncargosSocialView", tilesService, acessoRapidoService)
        { }
    }
}
