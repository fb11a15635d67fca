/*
 * Menu item forwarding group, services and fixed values to ItemMenuPrincipal, with an icon from
 * Otus.Infraestrutura.Models.Icones.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class DevolucaoItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Its eighth string ends in "ListaView", where every other eight-argument item here passes
        /// a string ending in "FichaView".
        /// </summary>
        public DevolucaoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeDevolucao(), "Devoluções", "DevolucaoModulo", "DevolucoesView", tilesService, acessoRapidoService, "DevolucaoListaView")
        { }
    }
}
