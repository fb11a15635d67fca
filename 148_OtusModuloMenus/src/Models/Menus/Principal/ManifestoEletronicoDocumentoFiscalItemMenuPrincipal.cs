/*
 * Builds the "MDF-e" main-menu item, giving ItemMenuPrincipal a Secundario classification, an
 * IconeMDFe and the names "ManifestoEletronicoDocumentoFiscalModulo" and
 * "ManifestosEletronicoDocumentoFiscalView". grupo and both services are passed through, and its
 * own constructor body sets no search terms.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class ManifestoEletronicoDocumentoFiscalItemMenuPrincipal : ItemMenuPrincipal
    {
        public ManifestoEletronicoDocumentoFiscalItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeMDFe(), "MDF-e", "ManifestoEletronicoDocumentoFiscalModulo", "ManifestosEletronicoDocumentoFiscalView", tilesService, acessoRapidoService)
        {
        }
    }
}
