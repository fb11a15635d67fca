/*
 * Reads disassembly orders and fills each one with the company product records it refers to before
 * returning it. Each lookup override calls the base query and then Preencher, which collects the
 * order's product ids. It loads the matching ProdutoEmpresa documents through one aggregation that
 * joins stock, product/service and price, then hands that set to each order's
 * PreencherProdutosEmpresa.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class OrdemDesmontagemRepositoryRead : RepositoryRead<OrdemDesmontagem>, IOrdemDesmontagemRepositoryRead
    {
        public override OrdemDesmontagem GetById(ObjectId id)
        {
            // When nothing matches, the null goes into Preencher as a one-element array, which
            // returns early, so null is returned unchanged.
            OrdemDesmontagem ordem = base.GetById(id);

            Preencher(ordem);

            return ordem;
        }

        public override OrdemDesmontagem FindOne(ISpecification<OrdemDesmontagem> specification)
        {
            OrdemDesmontagem ordem = base.FindOne(specification);

            Preencher(ordem);

            return ordem;
        }

        public override IEnumerable<OrdemDesmontagem> GetIn<TField>(Expression<System.Func<OrdemDesmontagem, TField>> field, IEnumerable<TField> fieldData)
        {
            // ToArray fixes the results before filling, so the objects that get filled are the
            // same ones the caller receives, not a fresh enumeration of the base query.
            var ordens = base.GetIn(field, fieldData).ToArray();

            Preencher(ordens);

            return ordens;
        }

        public override IEnumerable<OrdemDesmontagem> Find(ISpecification<OrdemDesmontagem> specification)
        {
            var ordens = base.Find(specification).ToArray();

            Preencher(ordens);

            return ordens;
        }

        private void Preencher(params OrdemDesmontagem[] ordensProducao)
        {
            List<OrdemDesmontagem> ordens = ordensProducao.ToListEmptyWhenNull();

            // This covers a null or empty argument, which becomes an empty list for which All is
            // true, and a lone null from GetById or FindOne.
            if (ordens.All(x => x == null)) return;

            var produtosIds = ordens.Select(x => x.ProdutoReferencia).Distinct().ToListEmptyWhenNull();
            // Disassembled-product ids are appended without a second Distinct, so repeats can
            // reach the $in filter, which matches each document once regardless.
            produtosIds.AddRange(ordens.Select(x => x.ProdutoDesmontadoReferencia));

            var preenchedor = ObterProdutosEmpresa(produtosIds);

            foreach (var item in ordens)
                item.PreencherProdutosEmpresa(preenchedor);
        }

        /// <summary>
        /// The three joins use _id on the joined collection and are unwound with
        /// PreserveNullAndEmptyArrays, so a ProdutoEmpresa whose stock, product or price reference
        /// finds nothing is still returned, just without that embedded field.
        /// </summary>
        public IEnumerable<ProdutoEmpresa> ObterProdutosEmpresa(IEnumerable<ObjectId> produtosIds)
        {
            var loks = GetCollection<ProdutoEmpresa>()
                .Aggregate()
                .Match(Builders<ProdutoEmpresa>.Filter
                    .In(x => x.ProdutoServicoReferencia, produtosIds))
                .Lookup(
                    AggregateEx.CollectionName<Estoque>(),
                    "EstoqueReferencia",
                    "_id",
                    "Estoque"
                )
                .Unwind("Estoque", new AggregateUnwindOptions<ProdutoEmpresa>()
                {
                    PreserveNullAndEmptyArrays = true
                })
                .Lookup(
                        AggregateEx.CollectionName<ProdutoServico>(),
                        "ProdutoServicoReferencia",
                        "_id",
                        "ProdutoServico"
                )
                .Unwind("ProdutoServico", new AggregateUnwindOptions<ProdutoEmpresa>()
                {
                    PreserveNullAndEmptyArrays = true
                })
                .Lookup(
                        AggregateEx.CollectionName<Preco>(),
                        "PrecoReferencia",
                        "_id",
                        "Preco"
                )
                .Unwind("Preco", new AggregateUnwindOptions<ProdutoEmpresa>()
                {
                    PreserveNullAndEmptyArrays = true
                });


            return loks.ToList();
        }
    }
}
