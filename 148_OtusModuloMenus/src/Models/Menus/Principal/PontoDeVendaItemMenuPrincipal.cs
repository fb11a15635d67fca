/*
 * Builds the "Ponto de venda" main-menu item as a Primario entry created with an empty text. It
 * then sets eight search terms and calls AdicionarItemAcessoRapido.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class PontoDeVendaItemMenuPrincipal : ItemMenuPrincipal
    {
        public PontoDeVendaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Primario(""), new IconePontoDeVenda(), "Ponto de venda", "PontoDeVendaModulo", "PontoDeVendasView", tilesService, acessoRapidoService)
        {
            // The terms mix letter case, for example "PAF" and "ecf". They are assigned before
            // AdicionarItemAcessoRapido, so the list is in place when that call runs.
            OpcoesBusca = new List<string> { "Cupom fiscal", "PAF", "ecf", "sat", "nota manual", "contingência", "NFC-e", "pdv" };
            AdicionarItemAcessoRapido();
        }
    }
}
