/*
 * Menu item that supplies ItemMenuPrincipal with a Secundario classification, an icon from
 * Otus.Infraestrutura.Models.Icones and three literal strings.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class RomaneioConhecimentoTransporteEletronicoItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Uses its own icon type rather than the IconeCte used by
        /// ConhecimentoTransporteEletronicoItemMenuPrincipal; seven arguments, empty body.
        /// </summary>
        public RomaneioConhecimentoTransporteEletronicoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeRomaneioConhecimentoTransporteEletronico(), "Romaneio de CT-es", "RomaneioConhecimentoTransporteEletronicoModulo", "RomaneiosConhecimentoTransporteEletronicoView", tilesService, acessoRapidoService)
        { }
    }
}
