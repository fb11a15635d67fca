/*
 * Builds the "Romaneio de cargas" main-menu item, giving ItemMenuPrincipal a Secundario
 * classification, an IconeRomaneioCarga and the names "RomaneioCargaModulo" and
 * "RomaneiosCargaView", and forwarding grupo and both services.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class RomaneioCargaItemMenuPrincipal : ItemMenuPrincipal
    {
        public RomaneioCargaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeRomaneioCarga(), "Romaneio de cargas", "RomaneioCargaModulo", "RomaneiosCargaView", tilesService, acessoRapidoService)
        {
        }
    }
}
