/*
 * Reads Movimentacao documents from MongoDB and, before returning them, fills each payment/receipt
 * history entry with its account plan, cost centre and account objects. The query methods fetch
 * documents through the base repository or the collection, then pass them to Preencher. Preencher
 * gathers every referenced code and id, loads each related set with one bulk lookup, and hands
 * those lists to every history entry. Several variants drop the Historicos.Xml and
 * Historicos.XmlEnvio fields through a shared projection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class MovimentacaoRepositoryRead : RepositoryEmpresaRead<Movimentacao>, IMovimentacaoRepositoryRead
    {
        public override async Task<IPage<Movimentacao>> Find(ISpecification<Movimentacao> specification, string informacao,
            short pagina = 1, int tamanho = int.MaxValue, Crosscutting.Enum.SortType pSort = Crosscutting.Enum.SortType.Ascending, System.Linq.Expressions.Expression<Func<Movimentacao, object>> pOrderBy = null)
        {
            // The base query runs with the same paging and sort arguments. Its items are then
            // filled and wrapped in a new page built from the requested page number and size.
            var pagina2 = await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);

            // Materialising into an array makes Preencher and the returned page work on the same
            // instances.
            var historicos = pagina2.Lista.ToArray();
            Preencher(historicos);

            return new Page<Movimentacao>(pagina, tamanho, historicos);
        }

        public override IEnumerable<Movimentacao> Find(ISpecification<Movimentacao> specification)
        {
            var historicos = base.Find(specification);
            Preencher(historicos);

            return historicos;
        }

        public IEnumerable<Movimentacao> FindSemXmlHistoricos(ISpecification<Movimentacao> specification)
        {
            // The projection drops both XML fields of every history entry, so these documents
            // carry no XML payloads.
            var movimentacoes = Collection.Find(ToFilter(specification)).Project(ProjecaoSemXmlHistoricos).ToList();
            Preencher(movimentacoes);

            return movimentacoes;
        }

        public async Task<IEnumerable<Movimentacao>> FindSemXmlHistoricosAsync(ISpecification<Movimentacao> specification)
        {
            var movimentacoes = await Collection.Find(ToFilter(specification)).Project(ProjecaoSemXmlHistoricos).ToListAsync();

            return movimentacoes;
        }

        /// <summary>
        /// Lazy iterator: the query only runs when enumeration starts, and the cursor is disposed
        /// when enumeration ends or the enumerator is disposed.
        /// </summary>
        public IEnumerable<List<Movimentacao>> FindSemXmlHistoricosEmLotes(ISpecification<Movimentacao> specification, int tamanhoLote)
        {
            var projectionMovimentacao = Collection.Find(ToFilter(specification)).Project(ProjecaoSemXmlHistoricos);

            using (var cursor = projectionMovimentacao.ToCursor())
            {
                var movimentacoes = new List<Movimentacao>();
                while (cursor.MoveNext())
                {
                    foreach (var movimentacao in cursor.Current)
                    {
                        movimentacoes.Add(movimentacao);

                        // Example: 250 matches with tamanhoLote 100 yield batches of 100, 100 and
                        // 50. With tamanhoLote of 0 or less, the count after an add is never below
                        // it, so every document becomes its own batch.
                        if (movimentacoes.Count < tamanhoLote)
                            continue;

                        Preencher(movimentacoes);
                        yield return movimentacoes;
                        // A new list is started after each yield rather than clearing the old one,
                        // so a caller can keep earlier batches.
                        movimentacoes = new List<Movimentacao>();
                    }
                }

                // When the match count is an exact multiple of the batch size, nothing remains, so
                // no empty batch is yielded.
                if (!movimentacoes.Any()) yield break;

                Preencher(movimentacoes);
                yield return movimentacoes;
            }
        }

        public IEnumerable<Movimentacao> FindPaged(System.Linq.Expressions.Expression<Func<Movimentacao, bool>> filter, int skip, int take)
        {
            return Collection.Find(filter).Skip(skip).Limit(take).ToList();
        }

        public async Task<IEnumerable<Movimentacao>> FindPagedAsync(System.Linq.Expressions.Expression<Func<Movimentacao, bool>> filter, int skip, int take)
        {
            return await Collection.Find(filter).Skip(skip).Limit(take).ToListAsync();
        }

        private void Preencher(params Movimentacao[] movimentacoes)
        {
            var lista = movimentacoes.ToListEmptyWhenNull();
            // All is true on an empty list, so an empty or all-null input skips the lookups.
            if (lista.All(x => x == null)) return;

            var planosConta = new List<string>();
            var centrosCusto = new List<string>();
            var idsContas = new List<ObjectId>();

            // OfType drops null entries and movimentacoes that are not payments or receipts.
            foreach (var movimentacao in lista.OfType<IMovimentacaoPagamentoRecebimento>())
            {
                foreach (var parcela in movimentacao.PagamentoRecebimento.Parcelas)
                {
                    planosConta.Add(parcela.PlanoContaCodigo);
                    centrosCusto.Add(parcela.CentroCustoCodigo);
                    idsContas.Add(parcela.ContaReferencia);
                }
            }

            // Duplicate codes and ids are removed so that each related set is fetched with a
            // single query, whatever the number of parcels.
            var planosContaList = _planoContaRepositoryRead.GetByListCodigoUnico(planosConta.Distinct().ToListEmptyWhenNull()).ToListEmptyWhenNull();
            var centrosCustoList = _centroCustoRepositoryRead.GetByListCodigoUnico(centrosCusto.Distinct().ToListEmptyWhenNull()).ToListEmptyWhenNull();
            var contasList = _contaRepositoryRead.GetIn(x => x.Id, idsContas.Distinct().ToListEmptyWhenNull()).ToListEmptyWhenNull();

            // The second pass walks the same parcels and fills every history entry from the shared
            // lists.
            foreach (var movimentacao in lista.OfType<IMovimentacaoPagamentoRecebimento>())
            {
                foreach (var parcela in movimentacao.PagamentoRecebimento.Parcelas)
                {
                    foreach (var historico in parcela.Historico)
                    {
                        historico.PreencherPlanoContaCentroCusto(planosContaList, centrosCustoList);
                        historico.PreencherConta(contasList);
                    }
                }
            }
        }

        /// <summary>
        /// Pairs a fuel record with the product id parsed from its Abastecimento.IdProduto.
        /// </summary>
        private class ResumoAbastecimento
        {
            public ResumoAbastecimento(RegistroAbastecimento registroAbastecimento)
            {
                RegistroAbastecimento = registroAbastecimento;
            }

            public RegistroAbastecimento RegistroAbastecimento { get; }

            /// <summary>
            /// Recomputed on each access by parsing IdProduto through
            /// HelperObjectId.TryParseReferencia.
            /// </summary>
            public ObjectId ProdutoServicoEmpresaReferencia => HelperObjectId.TryParseReferencia(RegistroAbastecimento.Abastecimento.IdProduto);

            public ProdutoServicoEmpresa ObterProdutoServicoEmpresa(IEnumerable<ProdutoServicoEmpresa> lista)
            {
                // Returns null when no entry in the list has a matching Id.
                return lista.FirstOrDefault(x => x.Id.Equals(ProdutoServicoEmpresaReferencia));
            }
        }

        /// <summary>
        /// Static and built once. The dotted paths exclude the Xml and XmlEnvio subfields from each
        /// element of the Historicos array.
        /// </summary>
        private static readonly ProjectionDefinition<Movimentacao> ProjecaoSemXmlHistoricos =
            Builders<Movimentacao>.Projection.Exclude("Historicos.Xml")
                .Exclude("Historicos.XmlEnvio");
    }
}
