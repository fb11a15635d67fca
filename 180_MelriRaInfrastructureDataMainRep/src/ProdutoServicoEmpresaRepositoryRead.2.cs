/*
 * Finds a company's products whose recorded stock differs from their summed physical stock count,
 * and passes each one to the physical-stock write repository. It also loads one product-company
 * record with its tax and printer data filled in. ExcluirEstoqueFisicoDivergente builds two views
 * of the same data. A MongoDB aggregation supplies the full product objects with their related
 * documents embedded. In-memory LINQ joins over whole collections compute the quantities that are
 * compared. The two views are matched by product-company id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>,
        IProdutoServicoEmpresaRepositoryRead
    {
        #region ProdutoDivergenciaEstoqueFisico

        public void ExcluirEstoqueFisicoDivergente(string idEmpresa)
        {
            // Keeps a product in the pipeline when a lookup finds no match, so a missing stock,
            // price or brand does not drop it.
            var unwindOptions = new AggregateUnwindOptions<ProdutoServicoEmpresa>
            {
                PreserveNullAndEmptyArrays = true
            };

            // Each Lookup copies the referenced document into an array field, and Unwind replaces
            // that array with its single element. ToList runs the pipeline once, before the loop
            // searches it.
            var query = Collection.OfType<ProdutoEmpresa>().Aggregate()
                .Match(x => x.EmpresaReferencia.Equals(HelperObjectId.TryParseReferencia(idEmpresa)))
                .Lookup(AggregateEx.CollectionName<Estoque>(), "EstoqueReferencia", "_id", "Estoque")
                    .Unwind("Estoque", unwindOptions)
                .Lookup(AggregateEx.CollectionName<ProdutoServico>(), "ProdutoServicoReferencia", "_id", "ProdutoServico")
                    .Unwind("ProdutoServico", unwindOptions)
                .Lookup(AggregateEx.CollectionName<Preco>(), "PrecoReferencia", "_id", "Preco")
                    .Unwind("Preco", unwindOptions)
                .Lookup(AggregateEx.CollectionName<Marca>(), "MarcaReferencia", "_id", "Marca")
                    .Unwind("Marca", unwindOptions)
                    .As<ProdutoEmpresa>()
                .ToList();

            // Enumerates the entire collection client-side; the company filter is applied later,
            // in the Where below.
            var query2 =
                Collection
                .AsQueryable()
                .ToEnumerable()
                .OfType<ProdutoEmpresa>();

            var queryPS = GetCollection<ProdutoServico>().AsQueryable().ToEnumerable().OfType<Produto>();

            var estoque = GetCollection<Estoque>().AsQueryable().ToList();

            var estoqueFisico = GetCollection<EstoqueFisicoQuantidade>().AsQueryable().ToList();

            // Inner joins chain product-company to Produto, then to stock, then to physical-stock
            // records; products lacking any of these drop out. GroupBy sums physical counts per
            // product, e.g. records of 3 and 4 give QuantidadeFisico 7.
            var produtoDivergenciaEstoqueFisico =
                query2
                .Where(produtoEmpresa => produtoEmpresa.EmpresaReferencia == ObjectId.Parse(idEmpresa)).Join(queryPS, produtoEmpresa => produtoEmpresa.ProdutoServicoReferencia, produto => produto.Id, (produtoEmpresa, produto) => new { produtoEmpresa, produto }).Join(estoque, abc => abc.produtoEmpresa.EstoqueReferencia, estoque => estoque.Id, (abc, estoque) => new { abc, estoque }).Join(estoqueFisico, abc => abc.abc.produtoEmpresa.ProdutoServicoReferencia, estoqueFisicoQuantidade => estoqueFisicoQuantidade.ProdutoReferencia, (abc, estoqueFisicoQuantidade) => new ProdutoDivergenciaEstoqueFisicoDto
                {
                    Ativo = abc.abc.produto.Ativo,
                    CodigoInterno = abc.abc.produto.CodigoInterno,
                    Descricao = abc.abc.produto.Descricao.RemoverCaracteresNaoImprimiveis().ToStringEmptyWhenNull(),
                    ProdutoEmpresaReferencia = abc.abc.produtoEmpresa.Id.ToString(),
                    QuantidadeEstoque = abc.estoque.Quantidade,
                    QuantidadeFisico = estoqueFisicoQuantidade.Estoque.Quantidades.Sum(x => x.Quantidade)
                }).GroupBy(x => new { x.Ativo, x.CodigoInterno, x.Descricao, x.QuantidadeEstoque, x.ProdutoEmpresaReferencia }, (g) => new ProdutoDivergenciaEstoqueFisicoDto
                {
                    Ativo = g.Key.Ativo,
                    CodigoInterno = g.Key.CodigoInterno.ToStringEmptyWhenNull(),
                    Descricao = g.Key.Descricao.ToStringEmptyWhenNull(),
                    ProdutoEmpresaReferencia = g.Key.ProdutoEmpresaReferencia,
                    QuantidadeEstoque = g.Key.QuantidadeEstoque,
                    QuantidadeFisico = g.Sum(x=>x.QuantidadeFisico)
                }).ToListEmptyWhenNull();
            
            foreach (var produtoDivergente in produtoDivergenciaEstoqueFisico)
            {
                // Only mismatches are passed on; stock 10 against physical 7 qualifies, while 7
                // against 7 is skipped.
                if (produtoDivergente.QuantidadeEstoque != produtoDivergente.QuantidadeFisico)
                {
                    // The id string is parsed back to an ObjectId to find the aggregated object;
                    // FirstOrDefault yields null when no match exists.
                    var produto =
                        query.FirstOrDefault(
                            x => x.Id.Equals(HelperObjectId.TryParseReferencia(produtoDivergente.ProdutoEmpresaReferencia)));
                    _estoqueFisicoQuantidadeRepositoryWrite.AtualizarEstoqueFisicoQuantidade(produto, false);
                }
            }
        }

        #endregion

        /// <summary>
        /// Wraps the id in a one-element list for GetIn; the result is null when no document has
        /// that id.
        /// </summary>
        public ProdutoServicoEmpresa ObterPreenchidoPorId(ObjectId id)
        {
            var referencia = GetIn(x => x.Id, new List<ObjectId> { id }).FirstOrDefault();
            // Each result is discarded, so ToListEmptyWhenNull only forces enumeration, making any
            // deferred filling run before the object is returned.
            PreencherTributacoesEstaduais(referencia).ToListEmptyWhenNull();
            PreencherTributacoesFederais(referencia).ToListEmptyWhenNull();
            PreencherTributacoesMunicipais(referencia).ToListEmptyWhenNull();
            PreencherImpressoras(referencia).ToListEmptyWhenNull();
            return referencia;
        }

    }
}
