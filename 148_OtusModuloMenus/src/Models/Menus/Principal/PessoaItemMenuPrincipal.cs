/*
 * Builds the "Pessoas" main-menu item as a Primario entry with four parts separated by "|". It
 * then sets its search terms and calls AdicionarItemAcessoRapido.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class PessoaItemMenuPrincipal : ItemMenuPrincipal
    {
        public PessoaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Primario("Clientes|Fornecedores|Transportadoras|E mais..."), new IconePessoa(), "Pessoas", "PessoaModulo", "PessoasView", tilesService, acessoRapidoService)
        {
            // Nine capitalised terms, including singular and plural pairs such as "Cliente" and
            // "Clientes"; they are set before AdicionarItemAcessoRapido runs.
            OpcoesBusca = new List<string> { "Cliente", "Clientes", "Fornecedor", "Fornecedores", "Transportadoras", "Contabilista", "Entregador", "Frentista", "Vendedor" };
            AdicionarItemAcessoRapido();
        }
    }
}
