/*
 * Builds a single lookup of module permissions from five permission groups. CarregarItens creates
 * each group, lets it fill its own list, joins the lists in a fixed order and indexes the result
 * by Modulo.
 */
using TalriBex.FrameworkG5.Projections.Usuarios.DireitosModulos.Base;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Types;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.Usuarios.DireitosModulos
{
    public class ItemListaPermissao
    {
        /// <summary>
        /// Stays null until CarregarItens runs, so read it only after loading.
        /// </summary>
        public ILookup<Modulo, PermissaoModulo> ItensPermissao { get; protected set; }

        /// <summary>
        /// Each call creates new group instances and replaces the previous lookup, so calling it
        /// again does not duplicate entries.
        /// </summary>
        public void CarregarItens()
        {
            var auxiliarItensPermissao = new AuxiliarItemPermissao();
            auxiliarItensPermissao.CarregarItens();

            var cadastroItensPermissao = new CadastroItemPermissao();
            cadastroItensPermissao.CarregarItens();

            var entradaItensPermissao = new EntradaItemPermissao();
            entradaItensPermissao.CarregarItens();

            var financeiroItensPermissao = new FinanceiroItemPermissao();
            financeiroItensPermissao.CarregarItens();

            var saidaItensPermissao = new SaidaItemPermissao();
            saidaItensPermissao.CarregarItens();

            var listaTodosOsItensPermissao = new List<PermissaoModulo>();
            listaTodosOsItensPermissao.AddRange(auxiliarItensPermissao.ItensPermissao);
            listaTodosOsItensPermissao.AddRange(cadastroItensPermissao.ItensPermissao);
            listaTodosOsItensPermissao.AddRange(entradaItensPermissao.ItensPermissao);
            listaTodosOsItensPermissao.AddRange(financeiroItensPermissao.ItensPermissao);
            listaTodosOsItensPermissao.AddRange(saidaItensPermissao.ItensPermissao);

            // A lookup holds several entries per key, so a Modulo registered by two groups yields
            // both entries in the order they were added. An unknown module yields an empty
            // sequence instead of an exception.
            ItensPermissao = listaTodosOsItensPermissao.ToLookup(p => p.Modulo);
        }
    }
}
