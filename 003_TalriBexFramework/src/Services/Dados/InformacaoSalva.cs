/*
 * Keeps one shared, in-memory cache of database records and indexes each collection for fast
 * lookup by key. Each Carregar method replaces one collection with an ILookup built from the
 * sequence it receives, then returns the same instance so that calls can be chained after Init().
 * Product/service and payment/receipt records work in two stages. The Carregar call stores the raw
 * records, and the matching Recarregar call builds the lookup from them under a key the caller
 * chooses. Dispose swaps most collections for empty lookups, so reads after it return nothing
 * instead of failing on null.
 */
using TalriBex.Database.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Services.Dados
{
    public class InformacaoSalva : InformacaoPropriedade, IDisposable
    {
        #region Singletom
        /// <summary>
        /// Holds the single instance. It stays set after Dispose, so a later Init() returns the
        /// same object with its collections emptied.
        /// </summary>
        private static InformacaoSalva _informacaoSalva;
        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// All cached data therefore lives in one shared object.
        /// </summary>
        public static InformacaoSalva Init() =>
            _informacaoSalva ?? (_informacaoSalva = new InformacaoSalva());
        #endregion

        public InformacaoSalva CarregarTributacaoMunicipal
            (IEnumerable<TributacaoMunicipalDb> tributacoesMunicipais)
        {
            // ToLookup copies the sequence at once, so later changes to the source do not show in
            // the cache. Duplicate identifiers are grouped under one key rather than rejected, and
            // a key that is not present returns an empty sequence. A null argument makes ToLookup
            // throw.
            TributacoesMunicipais = tributacoesMunicipais
                                    .ToLookup(t => t.Identificador);

            // Returning this lets loads chain, as in Init().CarregarMarca(m).CarregarSetor(s).
            return this;
        }

        public InformacaoSalva CarregarTributacaoEstadual
            (IEnumerable<TributacaoEstadualDb> tributacoesEstaduais)
        {
            TributacoesEstaduais = tributacoesEstaduais
                                    .ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarTributacaoIpi
            (IEnumerable<TributacaoIpiDb> tributacoesIpi)
        {
            TributacoesIpi = tributacoesIpi
                                    .ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarTributacaoPisCofins
            (IEnumerable<TributacaoPisCofinsDb> tributacoesPisCofins)
        {
            TributacoesPisCofins = tributacoesPisCofins
                                    .ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarTributacaoFederal
            (IEnumerable<TributacaoFederalDb> tributacoesFederais)
        {
            TributacoesFederais = tributacoesFederais
                                    .ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarMarca
            (IEnumerable<MarcaDb> marcas)
        {
            Marcas = marcas.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarFatorConversao
            (IEnumerable<FatorConversaoDb> fatoresConversao)
        {
            FatoresConversao = fatoresConversao
                               .ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarSetor
            (IEnumerable<SetorDb> setores)
        {
            Setores = setores.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarImpressora
            (IEnumerable<ImpressoraDb> impressoras)
        {
            Impressoras = impressoras.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarUnidadeMedida
            (IEnumerable<UnidadeMedidaDb> unidadesMedida)
        {
            UnidadesMedidas = unidadesMedida.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarTabelaPreco
            (IEnumerable<TabelaPrecoDb> tabelasPreco)
        {
            TabelasPrecos = tabelasPreco.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarProfissao
            (IEnumerable<ProfissaoDb> profissoes)
        {
            Profissoes = profissoes.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarTiposPersonalizados
            (IEnumerable<TipoPersonalizadoDb> tiposPersonalizados)
        {
            TiposPersonalizados = tiposPersonalizados
                                        .ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarPessoa
            (IEnumerable<PessoaDb> pessoas)
        {
            Pessoas = pessoas.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarPerfil
            (IEnumerable<PerfilDb> perfis)
        {
            // Profiles are keyed by the user's identifier rather than their own, so one lookup by
            // user id returns every profile of that user.
            Perfis = perfis.ToLookup(t => t.IdentificadorUsuario);

            return this;
        }

        public InformacaoSalva CarregarUsuario
            (IEnumerable<UsuarioDb> usuarios)
        {
            Usuarios = usuarios.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarSubGrupo
            (IEnumerable<SubGrupoDb> subGrupos)
        {
            SubGrupos = subGrupos.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarObjeto
            (IEnumerable<ObjetoDb> objetos)
        {
            Objetos = objetos.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarLinhasColunasGrade
            (IEnumerable<LinhaColunaGradeDb> linhasColunasGrade)
        {
            // Grid rows/columns are grouped by their LinhaColuna value instead of an identifier.
            LinhasColunasGrade = linhasColunasGrade
                                        .ToLookup(t => t.LinhaColuna);

            return this;
        }

        /// <summary>
        /// Rebuilds ProdutosServicosEmpresa from the raw records in ProdutosServicosEmpresaBase and
        /// picks the key by the flags. The first true flag wins, in parameter order. Example:
        /// (false, true, true) keys by IdentificadorProduto, and the third flag is ignored.
        /// </summary>
        public InformacaoSalva RecarregarProdutoServicoEmpresa
            (bool idProdutoEServicoEmpresa = true, bool idProduto = false,
            bool idProdutoEmpresa = false)
        {
            // With the defaults (true, false, false) this branch runs, so a plain call keys by
            // Identificador.
            if (idProdutoEServicoEmpresa)
            {
                ProdutosServicosEmpresa = ProdutosServicosEmpresaBase
                .ToLookup(p => p.Identificador);
            }
            else if (idProduto)
            {
                ProdutosServicosEmpresa = ProdutosServicosEmpresaBase
                .ToLookup(p => p.IdentificadorProduto);
            }
            else if (idProdutoEmpresa)
            {
                ProdutosServicosEmpresa = ProdutosServicosEmpresaBase
                .ToLookup(p => p.IdentificadorProdutoEmpresa);
            }
            else
            {
                // Reached only when all three flags are false. It keys by
                // IdentificadorProdutoServico.
                ProdutosServicosEmpresa = ProdutosServicosEmpresaBase
                .ToLookup(p => p.IdentificadorProdutoServico);
            }

            return this;
        }

        /// <summary>
        /// Appends to the records already held instead of replacing them, so repeated calls
        /// accumulate. It does not rebuild the ProdutosServicosEmpresa lookup; call
        /// RecarregarProdutoServicoEmpresa afterwards for the new records to be found there.
        /// </summary>
        public InformacaoSalva CarregarProdutoServicoEmpresa
            (IEnumerable<ProdutoServicoEmpresaDb> produtosServicosEmpresaBase)
        {
            // Concat runs on the current base, so that base must not be null. ToList materializes
            // the combined sequence, which keeps later reads from re-running the source query.
            ProdutosServicosEmpresaBase = ProdutosServicosEmpresaBase
                                            .Concat(produtosServicosEmpresaBase)
                                            .ToList();

            return this;
        }

        public InformacaoSalva CarregarContas
            (IEnumerable<ContaDb> contas)
        {
            Contas = contas.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarPlanoContas
            (IEnumerable<PlanoContaDb> planosContas)
        {
            PlanosConta = planosContas.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarCentrosCusto
            (IEnumerable<CentroCustoDb> centrosCustos)
        {
            CentrosCusto = centrosCustos.ToLookup(t => t.Identificador);

            return this;
        }

        /// <summary>
        /// Stores the raw records only. PagamentosRecebimentos stays as it was until
        /// RecarregarPagamentosRecebimentos builds a new lookup.
        /// </summary>
        public InformacaoSalva CarregarPagamentosRecebimentos
            (IEnumerable<PagamentoRecebimentoDb> pagamentosRecebimentosBase)
        {
            // The sequence is kept as given, not copied. If it is a deferred query, it is
            // enumerated each time RecarregarPagamentosRecebimentos runs.
            PagamentosRecebimentosBase = pagamentosRecebimentosBase;

            return this;
        }

        /// <summary>
        /// Re-indexes the stored payment/receipt records. True groups them by movement, so one key
        /// returns every payment or receipt of that movement. False keys them by their own
        /// identifier.
        /// </summary>
        public InformacaoSalva RecarregarPagamentosRecebimentos(bool idMovimentacao)
        {
            PagamentosRecebimentos = idMovimentacao
                                    ? PagamentosRecebimentosBase.ToLookup(t => t.IdMovimentacao)
                                    : PagamentosRecebimentosBase.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarBicos
            (IEnumerable<BicoDb> bicos)
        {
            // Kept as a plain sequence with no index, unlike the other collections. Readers must
            // search it themselves.
            Bicos = bicos;

            return this;
        }

        public InformacaoSalva CarregarTanques
            (IEnumerable<TanqueDb> tanques)
        {
            Tanques = tanques.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarNumeracoes
            (IEnumerable<SequenciaMovimentacaoDb> sequenciasMovimentacoes)
        {
            // Grouped by sequence type, so all numbering sequences of one movement type share a
            // key.
            Numeracoes = sequenciasMovimentacoes.ToLookup(t => t.TipoSequenciaMovimentacao);

            return this;
        }

        public InformacaoSalva CarregarIndicesCalculosPrecoCusto
            (IEnumerable<IndiceCalculoPrecoCustoDb> indicesCalculosPrecoCusto)
        {
            IndicesCalculosPrecoCusto = indicesCalculosPrecoCusto.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarIndicesCalculosPrecoVenda
            (IEnumerable<IndiceCalculoPrecoVendaDb> indicesCalculosPrecoVenda)
        {
            IndicesCalculosPrecoVenda = indicesCalculosPrecoVenda.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarEmailModelos(IEnumerable<EmailModeloDb> emailsModelos)
        {
            EmailModelos = emailsModelos.ToLookup(t => t.Identificador);

            return this;
        }

        public InformacaoSalva CarregarFormasPagamento(IEnumerable<FormaPagamentoDb> formasPagamento)
        {
            FormasPagamento = formasPagamento.ToLookup(t => t.Identificador);

            return this;
        }

        /// <summary>
        /// Builds a MovimentacaoDb from the arguments, passed through in the same order, and adds
        /// it to Movimentacoes under identificador. Unlike the Carregar methods, this adds one
        /// record to the existing collection instead of replacing it.
        /// </summary>
        public InformacaoSalva AdicionarMovimentacoes
            (string objectId, int identificador, long numero, string idPessoa, string nomePessoa,
            int situacaoMovimentacao, string chaveAcesso,
            int numeroCoo, DateTime dataEmissao,
            string numeroFabricacaoEcf, string tipoMovimentacao, int numeroSequencialEcf)
        {
            Movimentacoes.Add(identificador, new MovimentacaoDb
                (objectId, identificador, numero,
                idPessoa, nomePessoa, situacaoMovimentacao, chaveAcesso,
                numeroCoo, dataEmissao,
                numeroFabricacaoEcf, tipoMovimentacao, numeroSequencialEcf));

            return this;
        }

        /// <summary>
        /// Drops every product/service record, both raw and indexed. Because
        /// CarregarProdutoServicoEmpresa appends, this is the way to start a fresh load.
        /// </summary>
        public InformacaoSalva LimparProdutoServicoEmpresa()
        {
            // The base is reset to an empty sequence rather than null, so the next Concat in
            // CarregarProdutoServicoEmpresa can run.
            ProdutosServicosEmpresaBase = Enumerable.Empty<ProdutoServicoEmpresaDb>();

            // The key selector of an empty lookup is never called. It only fixes the key type to
            // match the property.
            ProdutosServicosEmpresa = Enumerable.Empty<ProdutoServicoEmpresaDb>()
                                        .ToLookup(t => t.Identificador);

            return this;
        }

        /// <summary>
        /// Replaces the cached collections with empty ones instead of null, so code that reads them
        /// after disposal gets no matches instead of an exception. Movimentacoes, Bicos, Tanques,
        /// Numeracoes, the price index lookups and PagamentosRecebimentosBase are not touched here
        /// and keep their contents.
        /// </summary>
        public void Dispose()
        {
            // Emptying the base as well as the lookup keeps a later
            // RecarregarProdutoServicoEmpresa from rebuilding the old records.
            ProdutosServicosEmpresaBase = Enumerable.Empty<ProdutoServicoEmpresaDb>();

            TributacoesMunicipais = Enumerable
                                        .Empty<TributacaoMunicipalDb>().ToLookup(b => b.Identificador);

            TributacoesEstaduais = Enumerable
                                        .Empty<TributacaoEstadualDb>().ToLookup(b => b.Identificador);

            TributacoesIpi = Enumerable
                                        .Empty<TributacaoIpiDb>().ToLookup(b => b.Identificador);

            TributacoesPisCofins = Enumerable
                                        .Empty<TributacaoPisCofinsDb>().ToLookup(b => b.Identificador);

            TributacoesFederais = Enumerable
                                        .Empty<TributacaoFederalDb>().ToLookup(b => b.Identificador);

            Marcas = Enumerable
                    .Empty<MarcaDb>().ToLookup(b => b.Identificador);

            FatoresConversao = Enumerable
                                .Empty<FatorConversaoDb>().ToLookup(b => b.Identificador);

            FormasPagamento = Enumerable
                                .Empty<FormaPagamentoDb>().ToLookup(b => b.Identificador);

            Setores = Enumerable
                                .Empty<SetorDb>().ToLookup(b => b.Identificador);

            Impressoras = Enumerable
                                .Empty<ImpressoraDb>().ToLookup(b => b.Identificador);

            UnidadesMedidas = Enumerable
                                .Empty<UnidadeMedidaDb>().ToLookup(b => b.Identificador);

            TabelasPrecos = Enumerable
                                .Empty<TabelaPrecoDb>().ToLookup(b => b.Identificador);

            Profissoes = Enumerable
                                .Empty<ProfissaoDb>().ToLookup(b => b.Identificador);

            TiposPersonalizados = Enumerable
                                .Empty<TipoPersonalizadoDb>().ToLookup(b => b.Identificador);

            Pessoas = Enumerable
                                .Empty<PessoaDb>().ToLookup(b => b.Identificador);

            // Keyed by IdentificadorUsuario, the same key CarregarPerfil uses, so the property
            // keeps one key type.
            Perfis = Enumerable
                                .Empty<PerfilDb>().ToLookup(b => b.IdentificadorUsuario);

            Usuarios = Enumerable
                                .Empty<UsuarioDb>().ToLookup(b => b.Identificador);

            SubGrupos = Enumerable
                                .Empty<SubGrupoDb>().ToLookup(b => b.Identificador);

            // Keyed by LinhaColuna, the same key CarregarLinhasColunasGrade uses.
            LinhasColunasGrade = Enumerable
                                .Empty<LinhaColunaGradeDb>().ToLookup(b => b.LinhaColuna);

            ProdutosServicosEmpresa = Enumerable
                                .Empty<ProdutoServicoEmpresaDb>().ToLookup(b => b.Identificador);

            PlanosConta = Enumerable
                                .Empty<PlanoContaDb>().ToLookup(b => b.Identificador);

            CentrosCusto = Enumerable
                                .Empty<CentroCustoDb>().ToLookup(b => b.Identificador);

            Contas = Enumerable
                                .Empty<ContaDb>().ToLookup(b => b.Identificador);

            // Only the indexed lookup is emptied here. A later RecarregarPagamentosRecebimentos
            // would rebuild it from the base records, which this method does not clear.
            PagamentosRecebimentos = Enumerable
                                .Empty<PagamentoRecebimentoDb>().ToLookup(b => b.Identificador);

            Objetos = Enumerable
                                .Empty<ObjetoDb>().ToLookup(b => b.Identificador);

            EmailModelos = Enumerable
                                .Empty<EmailModeloDb>().ToLookup(b => b.Identificador);
        }
    }
}
