/*
 * Rebuilds the purchase totals stored on stock records from completed purchase invoices, and loads
 * the company products with their related records for e-commerce use. RecalcularCustoMedio reads
 * stocks, then entry documents that reference them. It turns each document item into entry
 * quantities through the effectivation factory and writes summed totals back per stock.
 * ObterProdutosEmpresaEcommerce runs one MongoDB aggregation that joins products, prices, price
 * tables, promotions, groups and stocks.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Ecommerces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
    {
        public void RecalcularCustoMedio(bool todosProdutos)
        {
            // Whole stock documents are loaded, and only their ids are kept to filter the
            // movements below.
            var estoquesIds = GetCollection<Estoque>()
                .Find(x =>
                    todosProdutos ||
                    x is EstoqueBase
                    )
                .ToList()
                .Select(x => x.Id)
                .ToList();

            // The document filter runs on the server; item selection and effectivation run in
            // memory. A movement matches if any of its items references one of the ids. Each item
            // is rebuilt with the same factory used for effectivation, so only entry quantities
            // flagged CompoeCustoMedio count.
            var quantidadePorEstoque = GetCollection<Movimentacao>()
                .Find(
                    Builders<Movimentacao>.Filter.Where(x =>
                        x is NotaFiscalCompra ||
                        x is Domain.Main.Aggregates.MovimentacoesAgg.Entradas.NotaFiscalEletronicaEntrada
                    ) &
                    Builders<Movimentacao>.Filter.Where(x =>
                        x.Situacao is Concluido ||
                        x.Situacao is Contingencia
                    ) &
                    Builders<Movimentacao>.Filter.In("ItensBase.EstoqueMovimentacao._id", estoquesIds)
                )
                .ToList()
                .SelectMany(movimentacao => 
                    movimentacao.Itens.OfType<IItemDocumentoFiscalProduto>()
                        .Where(i => !i.NaoEfetivar)
                        .SelectMany(item =>
                            EfetivacaoEstoqueMovimentacaoItemDocumentoFiscalFactory.Init()
                                .SetarMovimentacao(item.ObterMovimentacao())
                                .SetarItem(item)
                                .Criar()
                                .Quantidades.OfType<EstoqueQuantidadeMovimentacaoEntrada>())
                                .Where(x => x.CompoeCustoMedio)
                )
                .GroupBy(x => x.EstoqueReferenciaParent)
                .ToList();

            // Each group's key is the parent stock of its quantities, so the totals are written to
            // that stock.
            foreach (var group in quantidadePorEstoque)
            {
                // For example, entries of 10 units for 100 and 5 units for 60 give TotalCompra
                // 160.
                var totalCompra = group.Sum(x => x.TotalLiquido);
                // The same example gives QuantidadeCompra 15.
                var quantidadeCompra = group.Sum(x => x.Quantidade);

                // Both fields are set in one update, which overwrites any earlier totals.
                GetCollection<Estoque>()
                    .FindOneAndUpdate(
                        x => x.Id.Equals(group.Key),
                        Builders<Estoque>.Update.Combine(
                            Builders<Estoque>.Update.Set(x => x.TotalCompra, totalCompra),
                            Builders<Estoque>.Update.Set(x => x.QuantidadeCompra, quantidadeCompra))
                    );
            }
        }

        /// <summary>
        /// Returns one document per matched product, and more than one when an unwound join finds
        /// several matches.
        /// </summary>
        public IEnumerable<ProdutoEmpresaEcommerce> ObterProdutosEmpresaEcommerce(IEnumerable<ObjectId> produtosEmpresaReferencia)
        {
            // With this option set, unwinding keeps a product whose join found nothing, and the
            // field stays absent instead of the document being dropped.
            var unwindOptions = new AggregateUnwindOptions<ProdutoEmpresaEcommerce>()
            {
                PreserveNullAndEmptyArrays = true
            };

            // Price tables and promotions are joined on the product's Ativo value, and
            // Preco.Estoque is left as an array. The group join matches any group whose
            // SubGruposReferencia contains the product's subgroup.
            return Collection
                .Aggregate()
                .Match(Builders<ProdutoServicoEmpresa>.Filter.In(x => x.Id, produtosEmpresaReferencia))
                .Lookup(AggregateEx.CollectionName<ProdutoServico>(), "ProdutoServicoReferencia", "_id", "Produto")
                .Unwind("Produto", unwindOptions)
                .Lookup(AggregateEx.CollectionName<Preco>(), "PrecoReferencia", "_id", "Preco")
                .Unwind("Preco", unwindOptions)
                .Lookup(AggregateEx.CollectionName<Estoque>(), "EstoqueReferencia", "_id", "Preco.Estoque")
                .Lookup(AggregateEx.CollectionName<TabelaPreco>(), "Produto.Ativo", "Ativo", "Preco.TabelaPreco")
                .Lookup(AggregateEx.CollectionName<Domain.Main.Aggregates.CadastrosAgg.Promocoes.Promocao>(), "Produto.Ativo", "Ativo", "Preco.Promocao")
                .Lookup(AggregateEx.CollectionName<SubGrupo>(), "Produto.SubGrupoReferencia", "_id", "SubGrupo")
                .Unwind("SubGrupo", unwindOptions)
                .Lookup(AggregateEx.CollectionName<Grupo>(), "Produto.SubGrupoReferencia", "SubGruposReferencia", "Grupo")
                .Unwind("Grupo", unwindOptions)
                .Lookup(AggregateEx.CollectionName<Estoque>(), "EstoqueReferencia", "_id", "Estoque")
                .Unwind("Estoque", unwindOptions)
                .As<ProdutoEmpresaEcommerce>()
                .ToList();
        }
    }
}
