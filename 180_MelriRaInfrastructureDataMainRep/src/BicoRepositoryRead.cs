/*
 * Reads Bico documents through the company-scoped base repository and fills each with its linked
 * price tables and company products, which it loads through two other read repositories. Each
 * public read method first calls its base counterpart, then passes the results to Preencher, which
 * gathers the references from all bicos and makes one GetIn call per repository. ObterPrecoVigente
 * works differently: it builds one MongoDB aggregation that joins the bico to its product, price
 * and price tables, then lets the resulting Bico work out the price.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class BicoRepositoryRead :
        RepositoryEmpresaRead<Bico>,
        IBicoRepositoryRead
    {
        /// <summary>
        /// Used by Preencher to load, in one batch, the company products that the bicos reference.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        /// <summary>
        /// Used by Preencher to load, in one batch, the price tables that the bicos reference.
        /// </summary>
        private readonly ITabelaPrecoRepositoryRead _tabelaPrecoRepositoryRead;

        public BicoRepositoryRead(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                                  ITabelaPrecoRepositoryRead tabelaPrecoRepositoryRead)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _tabelaPrecoRepositoryRead = tabelaPrecoRepositoryRead;
        }

        public async Task<IPage<Bico>> Find(ISpecification<Bico> specification,
                                            string informacao,
                                            IUsuarioIdentity usuarioIdentity,
                                            short pagina = 1,
                                            int tamanho = 2147483647,
                                            SortType pSort = SortType.None,
                                            Expression<Func<Bico, object>> pOrderBy = null)
        {
            // The base handles the specification, the text filter and paging; this override adds
            // only the filling of the page's list.
            var resultado = await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);

            Preencher(resultado.Lista);

            // The result is already complete here, so the new task only hands back that same page.
            return await Task.Factory.StartNew(() =>
            {
                return resultado;
            });
        }

        public override IEnumerable<Bico> GetIn<TField>(Expression<Func<Bico, TField>> field,
                                                        IEnumerable<TField> fieldData,
                                                        IUsuarioIdentity usuarioIdentity)
        {
            // Filling happens after the base query so that both overloads return bicos with their
            // references resolved.
            var resultado = base.GetIn(field, fieldData, usuarioIdentity);

            Preencher(resultado);

            return resultado;
        }

        public override IEnumerable<Bico> GetIn<TField>(Expression<Func<Bico, TField>> field,
                                                        IEnumerable<TField> fieldData,
                                                        string empresaId)
        {
            var resultado = base.GetIn(field, fieldData, empresaId);

            Preencher(resultado);

            return resultado;
        }

        /// <summary>
        /// Does two batched GetIn calls for the whole set instead of one lookup per bico, then
        /// hands the same two result collections to every bico through SetarInformacoes.
        /// </summary>
        private void Preencher(IEnumerable<Bico> bicos)
        {
            var idProdutoEmpresas = bicos.Select(bico => bico.ProdutoEmpresaReferencia);

            var idTabelaPrecos = bicos.Select(bico => bico.TabelaPrecoReferencia);

            var tabelaPrecos = _tabelaPrecoRepositoryRead.GetIn(x => x.Id, idTabelaPrecos);

            var produtoEmpresas = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, idProdutoEmpresas);

            // Each bico receives the full collections, not only the records it references.
            foreach (var bico in bicos)
            {
                bico.SetarInformacoes(tabelaPrecos, produtoEmpresas);
            }
        }

        public decimal ObterPrecoVigente(string idBico)
        {
            // Match keeps only the bico with the parsed id. Each Lookup adds an array of joined
            // documents, and each Unwind turns that array into a single embedded document. Unwind
            // also drops the bico when nothing was joined. The last Lookup joins price tables
            // whose Ativo equals the bico's own Ativo field.
            var precoVigente = Collection.Aggregate()
                .Match(x => x.Id.Equals(HelperObjectId.TryParseReferencia(idBico)))
                .Lookup(AggregateEx.CollectionName<ProdutoServicoEmpresa>(), "ProdutoEmpresaReferencia", "_id", "ProdutoEmpresa")
                .Unwind("ProdutoEmpresa")
                .Lookup(AggregateEx.CollectionName<Preco>(), "ProdutoEmpresa.PrecoReferencia", "_id", "ProdutoEmpresa.Preco")
                .Unwind("ProdutoEmpresa.Preco")
                .Lookup(AggregateEx.CollectionName<TabelaPreco>(), "Ativo", "Ativo", "ProdutoEmpresa.Preco.TabelaPreco")
                .As<Bico>()
                .FirstOrDefault();

            // FirstOrDefault gives null when no document comes out of the pipeline, for example
            // when the id matches nothing or a join drops the bico.
            return precoVigente.RetornarPrecoVigente();
        }
    }
}
