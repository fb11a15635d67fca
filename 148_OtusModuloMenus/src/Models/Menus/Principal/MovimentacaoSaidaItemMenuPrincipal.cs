/*
 * Builds the "Movimentações de saída" main-menu item, an internal class that shares
 * "MovimentacaoModulo" with the incoming item. Its Primario text depends on Sistema.IsComercial,
 * which is read once when the item is constructed.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    internal class MovimentacaoSaidaItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// When Sistema.IsComercial is true, Primario gets just "Fatura"; otherwise it gets four
        /// lines starting with "Fatura" and ending with "E mais...".
        /// </summary>
        public MovimentacaoSaidaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Primario(Sistema.IsComercial ? "Fatura" : "Fatura\nDAV\nDAV-OS\nE mais..."), new IconeSaida(), "Movimentações de saída", "MovimentacaoModulo", "MovimentacoesSaidaView", tilesService, acessoRapidoService)
        {
            // Nine search terms are set before AdicionarItemAcessoRapido runs.
            OpcoesBusca = new List<string> { "nf-e", "dav", "nota manual", "dav-os", "pré-venda", "pedido de venda", "orçamento", "nota fiscal eletrônica", "nfs-e" };
            AdicionarItemAcessoRapido();
        }
    }
}
