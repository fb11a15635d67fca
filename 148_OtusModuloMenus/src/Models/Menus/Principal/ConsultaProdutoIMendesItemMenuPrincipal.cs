/*
 * Menu item that also assigns OpcoesBusca and calls AdicionarItemAcessoRapido after its base
 * constructor has run.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;
using System.Collections.Generic;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class ConsultaProdutoIMendesItemMenuPrincipal : ItemMenuPrincipal
    {
        public ConsultaProdutoIMendesItemMenuPrincipal(IGrupo grupo, ITilesService tilesServicer, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeConsultaProduto(), "Consulta tributária IMendes", "ConsultaProdutoIMendesModulo", "ConsultasProdutoIMendesView", tilesServicer, acessoRapidoService, "ConsultaProdutoIMendesFichaView")
        {
            // Replaces OpcoesBusca with a one-element list; this runs only after the
            // ItemMenuPrincipal constructor has finished.
            OpcoesBusca = new List<string>() { "Tche Mendes" };

            // Called last, so OpcoesBusca is already assigned when it runs; no other item in this
            // set calls it from its own constructor.
            AdicionarItemAcessoRapido();
        }
    }
}
