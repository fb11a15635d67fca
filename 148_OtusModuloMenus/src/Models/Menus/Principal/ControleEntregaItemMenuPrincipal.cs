/*
 * Menu item whose only work is choosing the Secundario classification, icon and strings handed to
 * ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class ControleEntregaItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// The icon type resolves from Otus.Infraestrutura.Models.Icones, per this file's usings.
        /// </summary>
        public ControleEntregaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeControleEntrega(), "Controle de entregas", "ControleEntregaModulo", "ControlesEntregaView", tilesService, acessoRapidoService)
        { }
    }
}
