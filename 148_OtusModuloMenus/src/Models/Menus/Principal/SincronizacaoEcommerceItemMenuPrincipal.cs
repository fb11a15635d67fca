/*
 * Builds the "Sincronização e-commerce" main-menu item, passing ItemMenuPrincipal a Secundario
 * classification, an IconeSincronizacaoEcommerce and the names "SincronizacaoEcommerceModulo" and
 * "SincronizacoesEcommerceView", along with grupo and both services unchanged.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class SincronizacaoEcommerceItemMenuPrincipal : ItemMenuPrincipal
    {
        public SincronizacaoEcommerceItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeSincronizacaoEcommerce(), "Sincronização e-commerce", "SincronizacaoEcommerceModulo", "SincronizacoesEcommerceView", tilesService, acessoRapidoService)
        {
        }
    }
}
