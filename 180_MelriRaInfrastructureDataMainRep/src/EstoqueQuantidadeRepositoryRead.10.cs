/*
 * Reads stock-quantity records from MongoDB and turns them into balance, per-person, per-product
 * and per-movement views for reports. Each method first narrows the data with a driver filter or
 * LINQ predicate on Collection, then groups and sums the results in memory with LINQ. Several
 * methods enrich the output from other sources: PessoaRepositoryRead and ProdutosRepositoryRead,
 * the "MensagensQueryMovimentacaoEstoque" collection and the "EstoqueMemoriasRegistros80"
 * collection in the same database. Time windows are applied either to DataInclusao or to the
 * document Id, using the creation timestamp that every ObjectId carries. The methods share no
 * state apart from the inherited Collection, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Mensagens.Mensagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Structs.Registros80;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Extensions;
using MelriRa.Infrastructure.Data.Main.Extensions;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class EstoqueQuantidadeRepositoryRead : RepositoryRead<EstoqueQuantidade>, IEstoqueQuantidadeRepositoryRead
    {
        /// <summary>
        /// Builds per-item, per-stock-reference totals for everything recorded before dataInicial.
        /// It runs four queries, then for each id in itensUnicos emits one
        /// ItemEstoqueQuantidadeMovimentada per EstoqueReferencia seen under that parent. Ids that
        /// have no matching records add nothing to the result.
        /// </summary>
        public List<ItemEstoqueQuantidadeMovimentada> ObterEstoquesMovimentados(ObjectId[] itensUnicos, DateTime dataInicial, DateTime dataFinal)
        {
            #region Calcula os estoques dos itens lançados.

            // Inbound movements are the ConfirmaEntrada, FechaEnvase and ConsolidacaoEntrada
            // types, and they contribute their Quantidade. The projection keeps only the
            // parent/reference pair and the amount, which keeps the in-memory grouping below
            // small.
            var entradas = Collection.Find(x =>
                            itensUnicos.Contains(x.EstoqueReferenciaParent)
                            && (x.Tipo == EstoqueQuantidadeTipoEnum.ConfirmaEntrada || x.Tipo == EstoqueQuantidadeTipoEnum.FechaEnvase || x.Tipo == EstoqueQuantidadeTipoEnum.ConsolidacaoEntrada)
                            && x.DataInclusao < dataInicial).Project(x => new { referencia = new { x.EstoqueReferenciaParent, x.EstoqueReferencia }, Quantidade = x.Quantidade }).ToList();
            // EntradaEnvase records count as inbound too, but they contribute QuantidadeVasilhame
            // rather than Quantidade. Projecting it under the name Quantidade gives both lists the
            // same anonymous shape, and that shared shape is what lets them be combined with
            // Union.
            var entradasVasilhame = Collection.Find(x =>
                    itensUnicos.Contains(x.EstoqueReferenciaParent)
                    && (x.Tipo == EstoqueQuantidadeTipoEnum.EntradaEnvase)
                    && x.DataInclusao < dataInicial).Project(x => new { referencia = new { x.EstoqueReferenciaParent, x.EstoqueReferencia }, Quantidade = x.QuantidadeVasilhame }).ToList();
            // Outbound movements are the AjusteSaida, SaidaVenda, ConsolidacaoSaida and
            // TransferenciaSaida types, summed from Quantidade.
            var saidas = Collection.Find(x =>
                            itensUnicos.Contains(x.EstoqueReferenciaParent)
                            && (x.Tipo == EstoqueQuantidadeTipoEnum.AjusteSaida || x.Tipo == EstoqueQuantidadeTipoEnum.SaidaVenda || x.Tipo == EstoqueQuantidadeTipoEnum.ConsolidacaoSaida || x.Tipo == EstoqueQuantidadeTipoEnum.TransferenciaSaida)
                            && x.DataInclusao < dataInicial).Project(x => new { referencia = new { x.EstoqueReferenciaParent, x.EstoqueReferencia }, Quantidade = x.Quantidade }).ToList();

            // The opening balance takes every record before dataInicial for these parents,
            // whatever its Tipo, and reuses EstoqueQuantidade as a lightweight carrier for the
            // three fields needed.
            var estoqueInicial = Collection.Find(x => itensUnicos.Contains(x.EstoqueReferenciaParent) && x.DataInclusao < dataInicial).Project(x => new EstoqueQuantidade() { EstoqueReferenciaParent = x.EstoqueReferenciaParent, EstoqueReferencia = x.EstoqueReferencia, Quantidade = x.Quantidade }).ToList();

            // SelectMany flattens the per-item sequences into a single list. ToList forces the
            // deferred Union/GroupBy chains to run once, before the method returns.
            List<ItemEstoqueQuantidadeMovimentada> itens =
                itensUnicos.SelectMany(item =>
                {
                    // Each grouping is rebuilt from the full in-memory lists for every item. The
                    // filter on EstoqueReferenciaParent keeps another item's records out of this
                    // item's totals.
                    var grupoEntradas = entradas.Union(entradasVasilhame).Where(x => x.referencia.EstoqueReferenciaParent == item).GroupBy(z => z.referencia.EstoqueReferencia);
                    var grupoSaidas = saidas.Where(x => x.referencia.EstoqueReferenciaParent == item).GroupBy(z => z.referencia.EstoqueReferencia);
                    var grupoEstoqueInicial = estoqueInicial.Where(x => x.EstoqueReferenciaParent == item).GroupBy(z => z.EstoqueReferencia);

                    // The key set is every EstoqueReferencia that appears in the entries, the
                    // exits or the opening balance. A reference with only exits, for example,
                    // still gets a row with zero entries.
                    return grupoEntradas
                        .Select(x => x.Key)
                        .Union(grupoSaidas.Select(x => x.Key))
                        .Union(grupoEstoqueInicial.Select(x => x.Key))
                        .Distinct()
                        .Select(l =>
                        {
                            // FirstOrDefault returns null when this reference has no group of that
                            // kind, and null maps to zero. For example, entries of 10 and 5 with
                            // no exits give totalEntrada 15 and totalSaida 0.
                            var tEntrada = grupoEntradas.FirstOrDefault(x => x.Key == l);
                            decimal totalEntrada = tEntrada == null ? decimal.Zero : tEntrada.Sum(z => z.Quantidade);
                            var tSaida = grupoSaidas.FirstOrDefault(x => x.Key == l);
                            decimal totalSaida = tSaida == null ? decimal.Zero : tSaida.Sum(z => z.Quantidade);
                            var tInicial = grupoEstoqueInicial.FirstOrDefault(x => x.Key == l);
                            decimal totalInicial = tInicial == null ? decimal.Zero : tInicial.Sum(z => z.Quantidade);
                            // The constructor takes its arguments in this order: item, reference,
                            // entries, exits, opening balance.
                            return new ItemEstoqueQuantidadeMovimentada(item, l, totalEntrada, totalSaida, totalInicial);
                        });
                }).ToList();

            #endregion

            return itens;
        }

        public List<HistoricoEstoqueAcumuladoPessoa> ObterEstoqueUsandoAgrupamentoPessoa(DateTime dataInicial, DateTime dataFinal, IEnumerable<ObjectId> idsPessoas, bool mostrarRetroativo, bool mostrarSoPositivo, bool mostrarSoNegativo, bool mostrarApenasEstoqueProduto, bool carregarEstoquesTemporarios)
        {
            #region Cálculo do estoque inicial

            // An ObjectId built from a date compares against stored Ids by its leading timestamp.
            // Range filters on Id therefore act as filters on when each document was created.
            var pDataInicial = new ObjectId(dataInicial, 0, 0);
            var pDataFinal = new ObjectId(dataFinal, 0, 0);

            string estoqueReferencia = "EstoquePrincipal";

            // The stock bucket is a literal: "EstoqueTemp" when temporary stocks are requested,
            // "EstoquePrincipal" otherwise.
            if (carregarEstoquesTemporarios)
            {
                estoqueReferencia = "EstoqueTemp";
            }

            var filterBuilder = Builders<HistoricoEstoqueAcumuladoPessoa>.Filter;
            // The base window is half-open: Id at or after dataInicial and before dataFinal,
            // restricted to the chosen bucket.
            var filter = filterBuilder.And(Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.Eq(x => x.EstoqueReferencia, estoqueReferencia),
                                            Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.Gte(x => x.Id, pDataInicial),
                                            Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.Lt(x => x.Id, pDataFinal));

            // With mostrarRetroativo, documents older than the window are OR-ed in, but only those
            // with a positive Quantidade. If both sign flags are true, this positive branch wins.
            // If mostrarRetroativo is false, neither sign flag has any effect.
            if (mostrarRetroativo && mostrarSoPositivo)
            {
                filter = filterBuilder.Or(filter, Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.And(Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.Eq(x => x.EstoqueReferencia, estoqueReferencia),
                                                                                                      Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.Lt(x => x.Id, pDataInicial),
                                                                                                      Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.Gt(x => x.Quantidade, 0)));
            }
            else if (mostrarRetroativo && mostrarSoNegativo)
            {
                // This branch mirrors the one above but admits only older documents with a
                // negative Quantidade.
                filter = filterBuilder.Or(filter, Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.And(Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.Eq(x => x.EstoqueReferencia, estoqueReferencia),
                                                                                                      Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.Lt(x => x.Id, pDataInicial),
                                                                                                      Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.Lt(x => x.Quantidade, 0)));
            }

            // The person restriction is AND-ed after the OR, so it applies both to the window and
            // to any retroactive branch. In outline the filter becomes (window OR older-with-sign)
            // AND PessoaReferencia in idsPessoas.
            filter = filterBuilder.And(filter, Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.In(x => x.PessoaReferencia, idsPessoas));

            // The query runs once here, and everything after it works on this in-memory list.
            var estoqueInicial = Collection.Find(filter).ToList();

            #endregion

            #region Aplicação do estoque inicial.

            //Aplica os relacionamentos
            var historicos = new List<HistoricoEstoqueAcumuladoPessoa>();
            List<Pessoa> pessoas = new List<Pessoa>();

            // When mostrarApenasEstoqueProduto is true, nothing is added, so the method returns an
            // empty list after running the query.
            if (mostrarApenasEstoqueProduto == false)
            {
                // People are loaded in a single query from the PessoaReferencia values of the
                // results, not from idsPessoas. ComPessoa then receives that whole list for each
                // record.
                pessoas = new PessoaRepositoryRead().Obter(Builders<Pessoa>.Filter.In(x => x.Id, estoqueInicial.Select(x => x.PessoaReferencia)));
                historicos.AddRange(estoqueInicial.Select(x => x.ComPessoa(pessoas)));
            }

            #endregion

            // ToList returns a new list instance built from historicos.
            return historicos.ToList();
        }

        /// <summary>
        /// This is the product-keyed counterpart of the person query, with the same window, bucket
        /// and retroactive rules. agruparPorPessoa decides whether each record comes back as stored
        /// or collapsed into one record per product.
        /// </summary>
        public List<HistoricoEstoqueAcumuladoProduto> ObterEstoqueUsandoAgrupamentoProduto(DateTime dataInicial, DateTime dataFinal, IEnumerable<ObjectId> idsProdutos, bool agruparPorPessoa, bool mostrarRetroativo, bool mostrarSoPositivo, bool mostrarSoNegativo = false, bool carregarEstoquesTemporarios = false)
        {
            #region Cálculo do estoque inicial.

            var pDataInicial = new ObjectId(dataInicial, 0, 0);
            var pDataFinal = new ObjectId(dataFinal, 0, 0);

            string estoqueReferencia = "EstoquePrincipal";

            if (carregarEstoquesTemporarios)
            {
                estoqueReferencia = "EstoqueTemp";
            }

            var filterBuilder = Builders<HistoricoEstoqueAcumuladoProduto>.Filter;
            var filter = filterBuilder.And(Builders<HistoricoEstoqueAcumuladoProduto>.Filter.Eq(x => x.EstoqueReferencia, estoqueReferencia),
                                            Builders<HistoricoEstoqueAcumuladoProduto>.Filter.Gte(x => x.Id, pDataInicial),
                                            Builders<HistoricoEstoqueAcumuladoProduto>.Filter.Lt(x => x.Id, pDataFinal));

            if (mostrarRetroativo && mostrarSoPositivo)
            {
                filter = filterBuilder.Or(filter, Builders<HistoricoEstoqueAcumuladoProduto>.Filter.And(Builders<HistoricoEstoqueAcumuladoProduto>.Filter.Eq(x => x.EstoqueReferencia, estoqueReferencia),
                                                                                                      Builders<HistoricoEstoqueAcumuladoProduto>.Filter.Lt(x => x.Id, pDataInicial),
                                                                                                      Builders<HistoricoEstoqueAcumuladoProduto>.Filter.Gt(x => x.Quantidade, 0)));
            }
            else if (mostrarRetroativo && mostrarSoNegativo)
            {
                filter = filterBuilder.Or(filter, Builders<HistoricoEstoqueAcumuladoProduto>.Filter.And(Builders<HistoricoEstoqueAcumuladoProduto>.Filter.Eq(x => x.EstoqueReferencia, estoqueReferencia),
                                                                                                      Builders<HistoricoEstoqueAcumuladoProduto>.Filter.Lt(x => x.Id, pDataInicial),
                                                                                                      Builders<HistoricoEstoqueAcumuladoProduto>.Filter.Lt(x => x.Quantidade, 0)));
            }

            // The product restriction is AND-ed last, so it covers the window and the retroactive
            // branch alike.
            filter = filterBuilder.And(filter, Builders<HistoricoEstoqueAcumuladoProduto>.Filter.In(x => x.ProdutoServicoReferencia, idsProdutos));

            var estoqueInicial = Collection.Find(filter).ToList();

            #endregion

            #region Aplicação do estoque inicial.

            //Aplica os relacionamentos
            var historicos = new List<HistoricoEstoqueAcumuladoProduto>();

            // Without per-person grouping, each product collapses into one synthetic record whose
            // quantity and value are sums across all its people. For example, records with
            // quantities 3 and 2 and values 30 and 20 become one record with quantity 5 and value
            // 50.
            if (!agruparPorPessoa)
            {
                foreach (var item in estoqueInicial.GroupBy(x => x.ProdutoServicoReferencia).Select(x => x.Key))
                {
                    var consolidado = estoqueInicial.Where(i => i.ProdutoServicoReferencia.Equals(item));

                    // First cannot throw here, because every key came from estoqueInicial, so each
                    // group has at least one element. The person kept is whichever record comes
                    // first in query order.
                    var pessoaReferencia = consolidado.First().PessoaReferencia;
                    var quantidade = consolidado.Sum(i => i.Quantidade);

                    ObjectId produtoReferencia = consolidado.First().ProdutoServicoReferencia;
                    var ValorAtual = consolidado.Sum(i => i.ValorAtual);

                    // The synthetic record has empty ids for itself, the company, the parent and
                    // the memory, plus an empty parent string. Only the person, bucket, totals and
                    // product carry data, and the summed ValorAtual is passed as _valorMedioAtual.
                    historicos.Add(new HistoricoEstoqueAcumuladoProduto(_id: ObjectId.Empty, _empresaReferencia: ObjectId.Empty, _pessoaReferencia: pessoaReferencia, _estoqueParentReferencia: ObjectId.Empty, _estoqueQuantidadeRefereciaParent: string.Empty, _estoqueReferencia: estoqueReferencia, _memoriaReferenciaId: ObjectId.Empty, _quantidade: quantidade, _valorMedioAtual: ValorAtual, _produtoReferencia: produtoReferencia));
                }
            }
            else
            {
                // With per-person grouping, the stored documents are returned as they are, one per
                // person and product.
                historicos.AddRange(estoqueInicial);
            }

            #endregion

            //Aplicar os relacionamentos 
            var produtos = new ProdutosRepositoryRead().Obter(Builders<Produto>.Filter.In(x => x.Id, idsProdutos));

            // Products are fetched by the requested idsProdutos, not by the ids present in the
            // results, and ComProduto links each history record against that list.
            return historicos.Select(x => x.ComProduto(produtos)).ToList();
        }

        /// <summary>
        /// Sums production-order closing records (ConfirmaFechamentoOrdemProducao) per
        /// EstoqueReferenciaParent within a half-open DataInclusao window for one stock bucket. It
        /// emits one HistoricoEstoqueQuantidadeMovimentada per parent.
        /// </summary>
        public List<HistoricoEstoqueQuantidadeMovimentada> ObterEstoqueMovimentadoProdutoReferencia(DateTime dataInicial, DateTime dataFinal, IEnumerable<ObjectId> idsProdutos, string estoqueReferencia = "EstoquePrincipal")
        {
            #region Cálculo do estoque inicial.
            
            var filterBuilder = Builders<EstoqueQuantidade>.Filter;
            // "EstoqueReferencia" is matched by its stored element name as a string, not by
            // lambda, so it must match the document field name exactly.
            var filter = filterBuilder.And(Builders<EstoqueQuantidade>.Filter.Eq(x => x.Tipo, EstoqueQuantidadeTipoEnum.ConfirmaFechamentoOrdemProducao),
                                            Builders<EstoqueQuantidade>.Filter.Eq("EstoqueReferencia", estoqueReferencia),
                                            Builders<EstoqueQuantidade>.Filter.Gte(x => x.DataInclusao, dataInicial),
                                            Builders<EstoqueQuantidade>.Filter.Lt(x => x.DataInclusao, dataFinal),
                                            Builders<EstoqueQuantidade>.Filter.In(x => x.EstoqueReferenciaParent, idsProdutos));

            var estoqueInicial = Collection.Find(filter).ToList();

            #endregion

            #region Aplicação do estoque inicial.

            //Aplica os relacionamentos
            var historicos = new List<HistoricoEstoqueQuantidadeMovimentada>();

            // Each distinct parent is processed once, and its records are re-filtered from the
            // full result list.
            foreach (var item in estoqueInicial.GroupBy(x => x.EstoqueReferenciaParent).Select(x => x.Key))
            {
                var consolidado = estoqueInicial.Where(i => i.EstoqueReferenciaParent.Equals(item));

                // The total adds up every record of the parent, before the SaidaVenda part is
                // split out below.
                decimal quantidade = consolidado.Sum(i => i.Quantidade);
                decimal quantidadeNegativaSaidaNF = consolidado.Where(x => x.Tipo == EstoqueQuantidadeTipoEnum.SaidaVenda).Sum(i => i.Quantidade);

                ObjectId produtoServicoReferencia = consolidado.First().ProdutoServicoReferencia;

                // The first amount is the total minus the SaidaVenda part, and the second is the
                // SaidaVenda part itself. The product id comes from the first record of the
                // parent's group.
                historicos.Add(new HistoricoEstoqueQuantidadeMovimentada(produtoServicoReferencia, quantidade - quantidadeNegativaSaidaNF, quantidadeNegativaSaidaNF));
            }

            #endregion

            return historicos.ToList();
        }

        /// <summary>
        /// Works like the person-grouped query, but the filter is a single AND of bucket, half-open
        /// Id window and person ids, with no retroactive branch.
        /// </summary>
        public List<HistoricoEstoqueAcumuladoPessoa> ObterEstoqueUsandoAgrupamentoPessoaSimples(DateTime dataInicial, DateTime dataFinal, IEnumerable<ObjectId> idsPessoas, bool mostrarRetroativo, bool mostrarSoPositivo, bool mostrarSoNegativo, bool mostrarApenasEstoqueProduto, bool carregarEstoquesTemporarios)
        {
            #region Cálculo do estoque inicial.

            var pDataInicial = new ObjectId(dataInicial, 0, 0);
            var pDataFinal = new ObjectId(dataFinal, 0, 0);

            string estoqueReferencia = "EstoquePrincipal";

            if (carregarEstoquesTemporarios)
            {
                estoqueReferencia = "EstoqueTemp";
            }

            var filterBuilder = Builders<HistoricoEstoqueAcumuladoPessoa>.Filter;

            // All four conditions go into one And, so no document from before dataInicial can
            // enter.
            var filter = filterBuilder.And(Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.Eq(x => x.EstoqueReferencia, estoqueReferencia),
                                            Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.Gte(x => x.Id, pDataInicial),
                                            Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.Lt(x => x.Id, pDataFinal),
                                            Builders<HistoricoEstoqueAcumuladoPessoa>.Filter.In(x => x.PessoaReferencia, idsPessoas));

            var estoqueInicial = Collection.Find(filter).ToList();

            #endregion

            #region Aplicação do estoque inicial.

            //Aplica os relacionamentos
            var historicos = new List<HistoricoEstoqueAcumuladoPessoa>();
            List<Pessoa> pessoas = new List<Pessoa>();

            // The same rule as the non-simple version applies: mostrarApenasEstoqueProduto true
            // yields an empty list.
            if (mostrarApenasEstoqueProduto == false)
            {
                pessoas = new PessoaRepositoryRead().Obter(Builders<Pessoa>.Filter.In(x => x.Id, estoqueInicial.Select(x => x.PessoaReferencia)));
                historicos.AddRange(estoqueInicial.Select(x => x.ComPessoa(pessoas)));
            }

            #endregion

            return historicos.ToList();
        }
        /// <summary>
        /// Works like the product-grouped query, but with a plain window filter and no retroactive
        /// OR branch. The consolidation and product linking are the same.
        /// </summary>
        public List<HistoricoEstoqueAcumuladoProduto> ObterEstoqueUsandoAgrupamentoProdutoSimples(DateTime dataInicial, DateTime dataFinal, IEnumerable<ObjectId> idsProdutos, bool agruparPorPessoa, bool mostrarRetroativo, bool mostrarSoPositivo, bool mostrarSoNegativo = false, bool carregarEstoquesTemporarios = false)
        {
            #region Cálculo do estoque inicial.

            var pDataInicial = new ObjectId(dataInicial, 0, 0);
            var pDataFinal = new ObjectId(dataFinal, 0, 0);

            string estoqueReferencia = "EstoquePrincipal";

            if (carregarEstoquesTemporarios)
            {
                estoqueReferencia = "EstoqueTemp";
            }

            var filterBuilder = Builders<HistoricoEstoqueAcumuladoProduto>.Filter;
            // The bucket, half-open Id window and product ids are combined in one And.
            var filter = filterBuilder.And(Builders<HistoricoEstoqueAcumuladoProduto>.Filter.Eq(x => x.EstoqueReferencia, estoqueReferencia),
                                            Builders<HistoricoEstoqueAcumuladoProduto>.Filter.Gte(x => x.Id, pDataInicial),
                                            Builders<HistoricoEstoqueAcumuladoProduto>.Filter.Lt(x => x.Id, pDataFinal),
                                            Builders<HistoricoEstoqueAcumuladoProduto>.Filter.In(x => x.ProdutoServicoReferencia, idsProdutos));

            var estoqueInicial = Collection.Find(filter).ToList();

            #endregion

            #region Aplicação do estoque inicial.

            //Aplica os relacionamentos
            var historicos = new List<HistoricoEstoqueAcumuladoProduto>();

            // The collapse per product takes the first record's person and sums Quantidade and
            // ValorAtual, as in the non-simple version.
            if (!agruparPorPessoa)
            {
                foreach (var item in estoqueInicial.GroupBy(x => x.ProdutoServicoReferencia).Select(x => x.Key))
                {
                    var consolidado = estoqueInicial.Where(i => i.ProdutoServicoReferencia.Equals(item));

                    var pessoaReferencia = consolidado.First().PessoaReferencia;
                    var quantidade = consolidado.Sum(i => i.Quantidade);

                    ObjectId produtoReferencia = consolidado.First().ProdutoServicoReferencia;
                    var valorAtual = consolidado.Sum(i => i.ValorAtual);

                    historicos.Add(new HistoricoEstoqueAcumuladoProduto(_id: ObjectId.Empty, _empresaReferencia: ObjectId.Empty, _pessoaReferencia: pessoaReferencia, _estoqueParentReferencia: ObjectId.Empty, _estoqueQuantidadeRefereciaParent: string.Empty, _estoqueReferencia: estoqueReferencia, _memoriaReferenciaId: ObjectId.Empty, _quantidade: quantidade, _valorMedioAtual: valorAtual, _produtoReferencia: produtoReferencia));
                }
            }
            else
            {
                historicos.AddRange(estoqueInicial);
            }

            #endregion

            //Aplicar os relacionamentos.
            var produtos = new ProdutosRepositoryRead().Obter(Builders<Produto>.Filter.In(x => x.Id, idsProdutos));

            // Products come from idsProdutos and are attached to each record through ComProduto.
            return historicos.Select(x => x.ComProduto(produtos)).ToList();
        }

        /// <summary>
        /// Lists one product's records of the given types, grouped per movement document. Each
        /// group is paired with the header fields of its movement (Numero, Nome, Descricao,
        /// Codigo).
        /// </summary>
        public List<HistoricoEstoqueMovimentacao> ObterMovimentacoesPorProdutoServicoReferencia(ObjectId idProdutoServico, DateTime dataInicial, DateTime dataFinal, EstoqueQuantidadeTipoEnum[] tipos)
        {
            // Both ends of the DataInclusao range are inclusive here, unlike the half-open windows
            // above.
            var entradas = Collection.Find(x => x.ProdutoServicoReferencia == idProdutoServico
                                                && (tipos.Contains(x.Tipo))
                                                  && x.DataInclusao >= dataInicial && x.DataInclusao <= dataFinal).ToList();

            //Mantendo as operações que possuem movimentações no banco.
            entradas = entradas.Where(x => x.MovimentacaoReferencia != ObjectId.Empty).ToList();
            
            // This early return skips the grouping and lookups when nothing matched, and returns a
            // fresh empty list.
            if (entradas.Count <= 0)
            {
                return new List<HistoricoEstoqueMovimentacao>();
            }

            // Records are grouped by MovimentacaoReferencia, so every element of a group points at
            // the same movement.
            return entradas.GroupBy(x => x.MovimentacaoReferencia).Select(x =>
            {
                // Sorting by DataInclusao and taking the last element picks the most recent record
                // of the group.
                EstoqueQuantidadeMovimentacao item = x.OrderBy(i => i.DataInclusao).Last();

                // One lookup query runs per group against "MensagensQueryMovimentacaoEstoque". If
                // no document has that Id, First throws InvalidOperationException and the whole
                // call fails.
                MensageQueryMovimentacaoEstoque movimentacoes = Collection.Database.GetCollection<MensageQueryMovimentacaoEstoque>("MensagensQueryMovimentacaoEstoque").AsQueryable().First(i => i.Id.Equals(item.MovimentacaoReferencia));

                // The group's records are passed oldest first, alongside the movement's header
                // fields.
                return new HistoricoEstoqueMovimentacao(x.OrderBy(i => i.DataInclusao), movimentacoes.Numero, movimentacoes.Nome, movimentacoes.Descricao, movimentacoes.Codigo);
            }).ToList(); // Preparando os consolidados e inserindo à lista agregada.
        }

        /// <summary>
        /// Takes Id-based bounds and returns two parts: the memory snapshots at or before
        /// idDataInicial, and the movements after it up to idDataFinal. The movements are collapsed
        /// per product, client, additional client, operation type and cost.
        /// </summary>
        public BundleConsultaMovimentacaoGeral RetornarConsultaMovimentacaoGeral(ObjectId idDataInicial, ObjectId idDataFinal, string estoqueReferencia)
        {
            #region Retornar memoria

            var builder = Builders<MemoriaRegistro80>.Sort;
            // The filter keeps snapshots of the same bucket whose _id is at or before the start
            // id.
            var filter = Builders<MemoriaRegistro80>.Filter.Eq("EstoqueReferencia", estoqueReferencia) & Builders<MemoriaRegistro80>.Filter.Lte("_id", idDataInicial);
            // Every result already shares the same EstoqueReferencia, so the sort effectively
            // orders snapshots newest first by _id.
            var inicial = Collection.Database.GetCollection<MemoriaRegistro80>("EstoqueMemoriasRegistros80").Find(filter).Sort(builder.Ascending("EstoqueReferencia").Descending("_id")).ToList();

            #endregion

            #region Retorna movimentação

            // The movement window is open at the start and closed at the end: Id greater than
            // idDataInicial and at most idDataFinal.
            var filter2 = Builders<EstoqueQuantidade>.Filter.Eq("EstoqueReferencia", estoqueReferencia) & Builders<EstoqueQuantidade>.Filter.Gt(x => x.Id, idDataInicial) & Builders<EstoqueQuantidade>.Filter.Lte(x => x.Id, idDataFinal);
            var movimentacao = Collection.Find(filter2).ToList();

            #endregion

            #region Fecha os inventarios que se acha no meio caminho

            // For each Inventario record in the window, this step queries Inventario records of
            // the same product created after idDataInicial and before it, and appends them. It
            // costs one query per inventory record. Because the projection excludes _id, the
            // appended copies come back without their stored Id.
            movimentacao = movimentacao.Concat(from h in movimentacao.Where(x => x.Tipo == EstoqueQuantidadeTipoEnum.Inventario)
                                               from i in Collection.Find(Builders<EstoqueQuantidade>.Filter.And(Builders<EstoqueQuantidade>.Filter.Eq(x => x.Tipo, EstoqueQuantidadeTipoEnum.Inventario), Builders<EstoqueQuantidade>.Filter.Eq(x => x.ProdutoServicoReferencia, h.ProdutoServicoReferencia), Builders<EstoqueQuantidade>.Filter.Lt(x => x.Id, h.Id), Builders<EstoqueQuantidade>.Filter.Gt(x => x.Id, idDataInicial))).Project<EstoqueQuantidade>(Builders<EstoqueQuantidade>.Projection.Exclude("_id")).ToList()
                                               select i).ToList();

            // Records sharing product, client, additional client, operation type and cost become
            // one record. Quantities are summed, while Chave, ValorMedio and DataInclusao take the
            // maximum. Tipo comes from the group's first record. For example, quantities 4 and -1
            // in one group give 3.
            List<EstoqueQuantidade> list = movimentacao = movimentacao.GroupBy(x => new
            {
                ProdutoServicoReferencia = x.ProdutoServicoReferencia,
                ClienteReferencia = x.ClienteReferencia,
                ClienteReferenciaAdicional = x.ClienteReferenciaAdicional,
                TipoOperacaoNotaFiscalReferencia = x.TipoOperacaoNotaFiscalReferencia,
                Custo = x.Custo
            }).Select(x => new EstoqueQuantidade()
            {
                Id = new ObjectId(),
                ProdutoServicoReferencia = x.Key.ProdutoServicoReferencia,
                ClienteReferencia = x.Key.ClienteReferencia,
                ClienteReferenciaAdicional = x.Key.ClienteReferenciaAdicional,
                TipoOperacaoNotaFiscalReferencia = x.Key.TipoOperacaoNotaFiscalReferencia,
                Quantidade = x.Sum(k => k.Quantidade),
                QuantidadeVasilhame = x.Sum(k => k.QuantidadeVasilhame),
                QuantidadeTriangulacao = x.Sum(k => k.QuantidadeTriangulacao),
                QuantidadeCliente = x.Sum(k => k.QuantidadeCliente),
                Chave = x.Max(k => k.HashAssinatura),
                ValorMedio = x.Max(k => k.ValorMedio),
                Custo = x.Key.Custo,
                Tipo = x.First().Tipo,
                DataInclusao = x.Max(i => i.DataInclusao)
            }).ToList();

            #endregion

            // The bundle pairs the snapshots with the collapsed movements.
            return new BundleConsultaMovimentacaoGeral(inicial, list);
        }

        /// <summary>
        /// Static helper that, starting from a memory snapshot, yields the movements of the same
        /// bucket and product. If any of them is an inventory, it switches to the records up to
        /// that inventory.
        /// </summary>
        public static IEnumerable<EstoqueQuantidade> ProcessarProcessamento(IMongoCollection<EstoqueQuantidade> collection, MemoriaRegistro80 inicial)
        {
            var agrupadoInicial = inicial;
            // The first query takes records after the snapshot's Id for its bucket and product.
            var queryMovimentacao = collection.Find(x => x.EstoqueReferencia.Equals(agrupadoInicial.EstoqueReferencia) && x.Id > agrupadoInicial.Id && x.ProdutoServicoReferencia.Equals(agrupadoInicial.ProdutoServicoReferencia));

            // Gera o agrupamento pelo tipo de operação.
            var agrupadoMovimentacao = queryMovimentacao.ToEnumerable().GroupBy(x => x.Tipo);

            // Varre os tipos de operações verificando se existe inventário.
            foreach (EstoqueQuantidadeTipoEnum tipo in new EstoqueQuantidadeTipoEnum[] { EstoqueQuantidadeTipoEnum.Inventario })
            {
                // Enumerating the lazy grouping executes the first query. Because the array holds
                // only Inventario, the loop body runs once.
                var agrupadoInventario = agrupadoMovimentacao.Where(x => x.Key.Equals(tipo)).FirstOrDefault();
                if (agrupadoInventario != null)
                {
                    // The query is replaced by records of the same bucket and product whose Id is
                    // at most that of the first inventory record in the group, in the order the
                    // results were returned.
                    queryMovimentacao = collection.Find(x => x.EstoqueReferencia.Equals(agrupadoInicial.EstoqueReferencia) && x.ProdutoServicoReferencia.Equals(agrupadoInicial.ProdutoServicoReferencia) && x.Id <= agrupadoInventario.First().Id);
                    break;
                }
            }

            // ToEnumerable is lazy, so the chosen query runs again only when the caller enumerates
            // the result.
            return queryMovimentacao.ToEnumerable();
        }

        /// <summary>
        /// Same as ObterMovimentacoesPorProdutoServicoReferencia, except records with an empty
        /// MovimentacaoReferencia are kept. They form their own group, which is looked up by that
        /// id like any other.
        /// </summary>
        public List<HistoricoEstoqueMovimentacao> ObterMovimentacoesTodasPorProdutoServicoReferencia(ObjectId idProdutoServico, DateTime dataInicial, DateTime dataFinal, EstoqueQuantidadeTipoEnum[] tipos)
        {
            var entradas = Collection.Find(x => x.ProdutoServicoReferencia == idProdutoServico
                                                && (tipos.Contains(x.Tipo))
                                                  && x.DataInclusao >= dataInicial && x.DataInclusao <= dataFinal).ToList();

            // This early return hands back an empty list without touching the message collection.
            if (entradas.Count <= 0)
            {
                return new List<HistoricoEstoqueMovimentacao>();
            }

            // Each distinct movement reference triggers one lookup, and First throws if that
            // reference has no message document.
            return entradas.GroupBy(x => x.MovimentacaoReferencia).Select(x =>
            {
                EstoqueQuantidadeMovimentacao item = x.OrderBy(i => i.DataInclusao).Last();

                MensageQueryMovimentacaoEstoque movimentacoes = Collection.Database.GetCollection<MensageQueryMovimentacaoEstoque>("MensagensQueryMovimentacaoEstoque").AsQueryable().First(i => i.Id.Equals(item.MovimentacaoReferencia));

                return new HistoricoEstoqueMovimentacao(x.OrderBy(i => i.DataInclusao), movimentacoes.Numero, movimentacoes.Nome, movimentacoes.Descricao, movimentacoes.Codigo);
            }).ToList(); // Preparando os consolidados e inserindo à lista agregada.
        }

        /// <summary>
        /// Selects records of the given types whose ProdutoServicoReferencia equals ObjectId.Empty,
        /// within an inclusive DataInclusao range. They are grouped per movement exactly as in the
        /// per-product queries.
        /// </summary>
        public List<HistoricoEstoqueMovimentacao> ObterTodasMovimentacoes(DateTime dataInicial, DateTime dataFinal, EstoqueQuantidadeTipoEnum[] tipos)
        {
            // Matching ObjectId.Empty limits this query to records that are not tied to any
            // product.
            var entradas = Collection.Find(x => x.ProdutoServicoReferencia.Equals(ObjectId.Empty)
                                                && (tipos.Contains(x.Tipo))
                                                  && x.DataInclusao >= dataInicial && x.DataInclusao <= dataFinal).ToList();

            if (entradas.Count <= 0)
            {
                return new List<HistoricoEstoqueMovimentacao>();
            }

            return entradas.GroupBy(x => x.MovimentacaoReferencia).Select(x =>
            {
                EstoqueQuantidadeMovimentacao item = x.OrderBy(i => i.DataInclusao).Last();

                MensageQueryMovimentacaoEstoque movimentacoes = Collection.Database.GetCollection<MensageQueryMovimentacaoEstoque>("MensagensQueryMovimentacaoEstoque").AsQueryable().First(i => i.Id.Equals(item.MovimentacaoReferencia));

                return new HistoricoEstoqueMovimentacao(x.OrderBy(i => i.DataInclusao), movimentacoes.Numero, movimentacoes.Nome, movimentacoes.Descricao, movimentacoes.Codigo);
            }).ToList(); // Preparando os consolidados e inserindo à lista agregada.
        }
    }
}
