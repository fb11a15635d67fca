/*
 * Builds the "Renegociação de pagamentos" main-menu item with a Secundario classification and an
 * IconeRenegociacaoPagamento.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class RenegociacaoPagamentoItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Like the cobrança item, it ends with a Ficha name, "RenegociacaoPagamentoFichaView", as
        /// a ninth argument after "RenegociacaoPagamentoModulo" and "RenegociacaoPagamentosView".
        /// </summary>
        public RenegociacaoPagamentoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeRenegociacaoPagamento(), "Renegociação de pagamentos", "RenegociacaoPagamentoModulo", "RenegociacaoPagamentosView", tilesService, acessoRapidoService,
                "RenegociacaoPagamentoFichaView")
        {
        }
    }
}
