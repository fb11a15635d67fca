/*
 * Menu item passing fixed values and an eighth string to ItemMenuPrincipal with a Secundario
 * classification.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class ConsultaProdutoParametrizaSoftAdvIntegraItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Shares IconeConsultaProduto with ConsultaProdutoIMendesItemMenuPrincipal but, unlike it,
        /// neither sets OpcoesBusca nor calls AdicionarItemAcessoRapido.
        /// </summary>
        public ConsultaProdutoParametrizaSoftAdvIntegraItemMenuPrincipal(IGrupo grupo, ITilesService tilesServicer, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeConsultaProduto(), "Consulta tributária Parametriza/ADV Integra", "ConsultaProdutoModulo", "ConsultasProdutoView", tilesServicer, acessoRapidoService, "ConsultaProdutoFichaView")
        { }
    }
}
