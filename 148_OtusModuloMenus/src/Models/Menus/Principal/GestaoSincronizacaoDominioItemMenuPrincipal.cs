/*
 * Menu item that forwards fixed values to ItemMenuPrincipal, following the same seven-argument
 * pattern as the other sync-management items here.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class GestaoSincronizacaoDominioItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// The icon type comes from Otus.Infraestrutura.Models.Icones.
        /// </summary>
        public GestaoSincronizacaoDominioItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeGestaoSincronizacaoDominio(), "Sincronizações - Domínio", "GestaoSincronizacaoDominioModulo", "GestaoSincronizacoesDominioView", tilesService, acessoRapidoService)
        { }
    }
}
