/*
 * Builds the "Movimentações de entrada" main-menu item as a Primario entry whose text has three
 * lines. It shares "MovimentacaoModulo" with the outgoing-movement item but passes
 * "MovimentacoesEntradaView" as its own view name.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class MovimentacaoEntradaItemMenuPrincipal : ItemMenuPrincipal
    {
        public MovimentacaoEntradaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Primario("Compras\nPedido compra\nE mais..."), new IconeMovimentacaoEntrada(), "Movimentações de entrada", "MovimentacaoModulo", "MovimentacoesEntradaView", tilesService, acessoRapidoService)
        {
            // Sets six search terms after the base constructor and before
            // AdicionarItemAcessoRapido, so the list is in place when that call runs.
            OpcoesBusca = new List<string> { "nf-e", "pedido de compra", "nota fiscal eletrônica", "compras", "importação", "importar xml" };
            AdicionarItemAcessoRapido();
        }
    }
}
