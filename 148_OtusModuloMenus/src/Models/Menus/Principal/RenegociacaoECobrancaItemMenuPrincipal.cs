/*
 * Builds the "Renegociação de parcelas e cobranças" main-menu item with a Secundario
 * classification and an IconeRenegociacaoECobranca.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class RenegociacaoECobrancaItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Passes a ninth argument, "RenegociacaoECobrancaFichaView", after the names
        /// "RenegociacaoECobrancaModulo" and "RenegociacaoECobrancasView".
        /// </summary>
        public RenegociacaoECobrancaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeRenegociacaoECobranca(), "Renegociação de parcelas e cobranças", "RenegociacaoECobrancaModulo", "RenegociacaoECobrancasView", tilesService,
                acessoRapidoService, "RenegociacaoECobrancaFichaView")
        {
        }
    }
}
