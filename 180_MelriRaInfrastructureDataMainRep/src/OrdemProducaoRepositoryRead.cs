/*
 * Loads production orders through the base repository and then fills each one with company-level
 * product and service records before returning it. Every read override calls the base query, turns
 * the result into an array and passes it to Preencher. Preencher collects the product ids the
 * orders refer to and loads them with a single call to ObterProdutosEmpresa. That method runs two
 * MongoDB aggregations, one for products and one for services, and joins each record to its stock,
 * catalogue and price documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class OrdemProducaoRepositoryRead : RepositoryRead<OrdemProducao>, IOrdemProducaoRepositoryRead
    {
        #region Implementations from OrdemProducaoRepositoryRead
        
        #region Implementations from RepositoryRead

        public override OrdemProducao GetById(ObjectId id)
        {
            // The single result goes into Preencher's params array as one element, so a null
            // result reaches the null check there rather than being skipped here.
            var ordemProducao = base.GetById(id);
            Preencher(ordemProducao);
            return ordemProducao;
        }

        public override OrdemProducao FindOne(ISpecification<OrdemProducao> specification)
        {
            var ordemProducao = base.FindOne(specification);
            Preencher(ordemProducao);
            return ordemProducao;
        }

        public override IEnumerable<OrdemProducao> GetIn<TField>(Expression<Func<OrdemProducao, TField>> field, IEnumerable<TField> fieldData)
        {
            // ToArray runs the query once, so the instances that get filled are the same ones
            // returned to the caller.
            var ordensProducao = base.GetIn(field, fieldData).ToArray();
            Preencher(ordensProducao);
            return ordensProducao;
        }

        public override async Task<IPage<OrdemProducao>> Find(ISpecification<OrdemProducao> specification, string informacao, short pagina = 1, int tamanho = int.MaxValue, MelriRa.Infrastructure.Crosscutting.Enum.SortType pSort = SortType.None, Expression<Func<OrdemProducao, object>> pOrderBy = null)
        {
            // The base page is unpacked and a new Page is built from the requested page number,
            // the size and the filled array.
            var ordensProducao = (await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy)).Lista.ToArray();
            Preencher(ordensProducao);
            return new Page<OrdemProducao>(pagina, tamanho, ordensProducao);
        }

        public override IEnumerable<OrdemProducao> Find(ISpecification<OrdemProducao> specification)
        {
            var ordensProducao = base.Find(specification).ToArray();
            Preencher(ordensProducao);
            return ordensProducao;
        }

        #endregion
        
        private void Preencher(params OrdemProducao[] ordensProducao)
        {
            // Returns when the array is null, empty, or holds only nulls, so no database call is
            // made for an empty read.
            if (ordensProducao.ToListEmptyWhenNull().All(x => x == null)) return;

            
            // Every step item is cast to IItemEstoqueFisicoOrdemProducao to read its product
            // reference. Distinct applies only to this first group, so later AddRange calls can
            // add repeats. For example, two orders producing the same product add its id twice.
            // The $in filter matches each stored record once whatever the repeats.
            var produtosIds = new List<ObjectId>(
                ordensProducao
                    .SelectMany(x => x.Etapas.SelectMany(i => i.Itens))
                    .Select(x => ((IItemEstoqueFisicoOrdemProducao)x).ProdutoReferencia)
                    .Distinct()
                    .ToListEmptyWhenNull());
            
            // Itens Substituídos...
            produtosIds.AddRange(ordensProducao
                .SelectMany(x => x.Etapas.SelectMany(i => i.Itens)).OfType<ItemEstoqueOrdemProducao>().Where(x => !x.SubstituidoProdutoReferencia.IsDefaultOrEmpty())
                .Select(x => x.SubstituidoProdutoReferencia)
                .Distinct());
            
            // The product each order produces is added as well, so its company record is loaded
            // with the items.
            produtosIds.AddRange(ordensProducao.Select(x => x.ProdutoProduzidoReferencia));
  
            // One batch query serves all orders, and each order picks its own entries from the
            // shared list.
            var produtosEmpresa = ObterProdutosEmpresa(produtosIds);
            foreach (var ordemProducao in ordensProducao)
            {
                ordemProducao.PreencherProdutosEmpresa(produtosEmpresa);
            }
        }
        
        
        
        public IEnumerable<ProdutoServicoEmpresa> ObterProdutosEmpresa(IEnumerable<ObjectId> produtosIds)
        {
            // The "_t" discriminator limits the match to documents stored as ProdutoEmpresa,
            // leaving services to the second pipeline.
            var filter = Builders<ProdutoServicoEmpresa>.Filter.And(
                Builders<ProdutoServicoEmpresa>.Filter.In(x => x.ProdutoServicoReferencia, produtosIds),
                Builders<ProdutoServicoEmpresa>.Filter.Eq("_t", nameof(ProdutoEmpresa))
            );
            
            // Each Lookup joins a referenced collection into an array field, and the Unwind after
            // it turns that array into a single embedded document. The joins are on _id, so each
            // one finds at most one match and unwinding does not multiply records.
            // PreserveNullAndEmptyArrays keeps a product whose stock, catalogue or price reference
            // finds nothing.
            var produto = GetCollection<ProdutoServicoEmpresa>()
                    .Aggregate()
                    .Match(filter)
                    .Lookup<ProdutoServicoEmpresa>(AggregateEx.CollectionName<Estoque>(), "EstoqueReferencia", "_id", "Estoque")
                    .Unwind<ProdutoEmpresa>("Estoque", new AggregateUnwindOptions<ProdutoEmpresa>
                    {
                        PreserveNullAndEmptyArrays = true
                    })
                    .Lookup<ProdutoEmpresa>(AggregateEx.CollectionName<ProdutoServico>(), "ProdutoServicoReferencia", "_id", "ProdutoServico")
                    .Unwind<ProdutoEmpresa>("ProdutoServico", new AggregateUnwindOptions<ProdutoEmpresa>
                    {
                        PreserveNullAndEmptyArrays = true
                    })
                    .Lookup<ProdutoEmpresa>(AggregateEx.CollectionName<Preco>(), "PrecoReferencia", "_id", "Preco")
                    .Unwind<ProdutoEmpresa>("Preco", new AggregateUnwindOptions<ProdutoEmpresa>
                    {
                        PreserveNullAndEmptyArrays = true
                    })
                    .ToList();

            // Same id set, but matching the ServicoEmpresa discriminator.
            var servicoEmpresaFilter = Builders<ProdutoServicoEmpresa>.Filter.And(
                Builders<ProdutoServicoEmpresa>.Filter.In(x => x.ProdutoServicoReferencia, produtosIds),
                Builders<ProdutoServicoEmpresa>.Filter.Eq("_t", nameof(ServicoEmpresa))
            );
            // Services join only the catalogue and price documents; this pipeline has no stock
            // lookup.
            var servicoEmpresa = GetCollection<ProdutoServicoEmpresa>()
                    .Aggregate()
                    .Match(servicoEmpresaFilter)
                    .Lookup<ProdutoServicoEmpresa>(AggregateEx.CollectionName<ProdutoServico>(), "ProdutoServicoReferencia", "_id", "ProdutoServico")
                    .Unwind<ServicoEmpresa>("ProdutoServico", new AggregateUnwindOptions<ServicoEmpresa>()
                    {
                        PreserveNullAndEmptyArrays = true
                    })
                    .Lookup<ServicoEmpresa>(AggregateEx.CollectionName<Preco>(), "PrecoReferencia", "_id", "Preco")
                    .Unwind<ServicoEmpresa>("Preco", new AggregateUnwindOptions<ServicoEmpresa>()
                    {
                        PreserveNullAndEmptyArrays = true
                    })
                    .ToList();

            // Products come first, then services, and the two are appended without removing
            // duplicates.
            var lista = new List<ProdutoServicoEmpresa>();
            lista.AddRange(produto);
            lista.AddRange(servicoEmpresa);
            return lista;
        }
        
        #endregion
    }
}
