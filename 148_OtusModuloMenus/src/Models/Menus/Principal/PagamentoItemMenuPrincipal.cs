/*
 * Builds the "Contas a pagar" main-menu item as a Primario entry with the text
 * "Incluir|Editar|Quitar", an IconePagamento and the names "PagamentoModulo" and "PagamentosView",
 * forwarding grupo and both services.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class PagamentoItemMenuPrincipal : ItemMenuPrincipal
    {
        public PagamentoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Primario("Incluir|Editar|Quitar"), new IconePagamento(), "Contas a pagar", "PagamentoModulo", "PagamentosView", tilesService, acessoRapidoService)
        {
        }
    }
}
