/*
 * Holds the shared in-memory copies of database rows as static collections on an abstract base
 * class, so every subclass and caller reads the same data. Most collections are ILookup groupings
 * keyed by Identificador; a few use another key, and three are a flat sequence or a dictionary.
 * Every field starts empty, and the static ones are public and not readonly, so any code may
 * assign a new collection that all readers then see.
 */
using System.Linq;

namespace TalriBex.Framework.Services.Dados
{
    public abstract class InformacaoPropriedade
    {
        /// <summary>
        /// The only instance field; it is protected and not static, so each subclass object keeps
        /// its own sequence, separate from the shared static PagamentosRecebimentos lookup.
        /// </summary>
        protected System.Collections.Generic.IEnumerable<Database.Models.PagamentoRecebimentoDb> PagamentosRecebimentosBase = Enumerable.Empty<Database.Models.PagamentoRecebimentoDb>();
        /// <summary>
        /// A flat sequence with no key, so finding one item means scanning it, for example with
        /// Where or First.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Database.Models.BicoDb> Bicos =
            Enumerable.Empty<Database.Models.BicoDb>();
        /// <summary>
        /// Indexing an ILookup with a key it lacks returns an empty sequence instead of throwing,
        /// so Tanques[5] before any data is assigned simply yields no items.
        /// </summary>
        public static ILookup<int, Database.Models.TanqueDb> Tanques =
            Enumerable.Empty<Database.Models.TanqueDb>().ToLookup(b => b.Identificador);
        /// <summary>
        /// Kept apart from ProdutosServicosEmpresa, the lookup below; assigning new data to one
        /// does not change the other.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Database.Models.ProdutoServicoEmpresaDb> ProdutosServicosEmpresaBase =
            Enumerable.Empty<Database.Models.ProdutoServicoEmpresaDb>();
        public static ILookup<int, Database.Models.TributacaoMunicipalDb> TributacoesMunicipais =
            Enumerable.Empty<Database.Models.TributacaoMunicipalDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.TributacaoEstadualDb> TributacoesEstaduais =
            Enumerable.Empty<Database.Models.TributacaoEstadualDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.TributacaoIpiDb> TributacoesIpi =
            Enumerable.Empty<Database.Models.TributacaoIpiDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.TributacaoPisCofinsDb> TributacoesPisCofins =
            Enumerable.Empty<Database.Models.TributacaoPisCofinsDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.TributacaoFederalDb> TributacoesFederais =
            Enumerable.Empty<Database.Models.TributacaoFederalDb>().ToLookup(b => b.Identificador);
       public static ILookup<int, Database.Models.MarcaDb> Marcas =
            Enumerable.Empty<Database.Models.MarcaDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.FatorConversaoDb> FatoresConversao =
            Enumerable.Empty<Database.Models.FatorConversaoDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.FormaPagamentoDb> FormasPagamento =
            Enumerable.Empty<Database.Models.FormaPagamentoDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.SetorDb> Setores =
            Enumerable.Empty<Database.Models.SetorDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.ImpressoraDb> Impressoras =
            Enumerable.Empty<Database.Models.ImpressoraDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.IndiceCalculoPrecoCustoDb> IndicesCalculosPrecoCusto =
            Enumerable.Empty<Database.Models.IndiceCalculoPrecoCustoDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.IndiceCalculoPrecoVendaDb> IndicesCalculosPrecoVenda =
            Enumerable.Empty<Database.Models.IndiceCalculoPrecoVendaDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.UnidadeMedidaDb> UnidadesMedidas =
            Enumerable.Empty<Database.Models.UnidadeMedidaDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.TabelaPrecoDb> TabelasPrecos =
            Enumerable.Empty<Database.Models.TabelaPrecoDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.ProfissaoDb> Profissoes =
            Enumerable.Empty<Database.Models.ProfissaoDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.TipoPersonalizadoDb> TiposPersonalizados =
            Enumerable.Empty<Database.Models.TipoPersonalizadoDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.PessoaDb> Pessoas =
            Enumerable.Empty<Database.Models.PessoaDb>().ToLookup(b => b.Identificador);
        /// <summary>
        /// Grouped by IdentificadorUsuario instead of Identificador, so Perfis[id] returns every
        /// profile tied to that user id, possibly more than one.
        /// </summary>
        public static ILookup<int, Database.Models.PerfilDb> Perfis =
            Enumerable.Empty<Database.Models.PerfilDb>().ToLookup(b => b.IdentificadorUsuario);
        public static ILookup<int, Database.Models.UsuarioDb> Usuarios =
            Enumerable.Empty<Database.Models.UsuarioDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.SubGrupoDb> SubGrupos =
           Enumerable.Empty<Database.Models.SubGrupoDb>().ToLookup(b => b.Identificador);
        /// <summary>
        /// The only lookup keyed by a string, LinhaColuna, so lookups here must match that text
        /// exactly as stored.
        /// </summary>
        public static ILookup<string, Database.Models.LinhaColunaGradeDb> LinhasColunasGrade =
           Enumerable.Empty<Database.Models.LinhaColunaGradeDb>().ToLookup(b => b.LinhaColuna);
        public static ILookup<int, Database.Models.ProdutoServicoEmpresaDb> ProdutosServicosEmpresa =
        Enumerable.Empty<Database.Models.ProdutoServicoEmpresaDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.PlanoContaDb> PlanosConta =
        Enumerable.Empty<Database.Models.PlanoContaDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.CentroCustoDb> CentrosCusto =
        Enumerable.Empty<Database.Models.CentroCustoDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.ContaDb> Contas =
          Enumerable.Empty<Database.Models.ContaDb>().ToLookup(b => b.Identificador);
        /// <summary>
        /// Grouped by IdMovimentacao, so one movement id returns all of its payment or receipt rows
        /// together, and zero rows gives an empty sequence.
        /// </summary>
        public static ILookup<int, Database.Models.PagamentoRecebimentoDb> PagamentosRecebimentos =
            Enumerable.Empty<Database.Models.PagamentoRecebimentoDb>().ToLookup(b => b.IdMovimentacao);
        public static ILookup<int, Database.Models.NaturezaOperacaoDb> NaturezasOperacao =
            Enumerable.Empty<Database.Models.NaturezaOperacaoDb>().ToLookup(b => b.Identificador);
        public static ILookup<int, Database.Models.ObjetoDb> Objetos =
            Enumerable.Empty<Database.Models.ObjetoDb>().ToLookup(b => b.Identificador);
        /// <summary>
        /// Unlike the lookups, this dictionary holds one value per key and its indexer throws
        /// KeyNotFoundException for a missing id, so reads should use TryGetValue or ContainsKey.
        /// Its contents can also be changed in place, while the lookups can only be replaced whole.
        /// </summary>
        public static System.Collections.Generic.IDictionary<int, Database.Models.MovimentacaoDb> Movimentacoes =
            new System.Collections.Generic.Dictionary<int, Database.Models.MovimentacaoDb>();
        /// <summary>
        /// Keyed by TipoSequenciaMovimentacao, not by Identificador, so Numeracoes[tipo] returns
        /// every sequence row of that type.
        /// </summary>
        public static ILookup<int, Database.Models.SequenciaMovimentacaoDb> Numeracoes =
            Enumerable.Empty<Database.Models.SequenciaMovimentacaoDb>().ToLookup(b => b.TipoSequenciaMovimentacao);
        public static ILookup<int, Database.Models.EmailModeloDb> EmailModelos =
            Enumerable.Empty<Database.Models.EmailModeloDb>().ToLookup(b => b.Identificador);
    }
}
