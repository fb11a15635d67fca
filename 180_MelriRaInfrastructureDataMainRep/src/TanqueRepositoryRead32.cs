/*
 * Loads the tanks that match a specification from MongoDB and fills in their pumps' related data
 * with a few batched queries. It collects person and nozzle reference ids from every tank's pumps
 * and fetches each set with one In filter. It then loads the company products those nozzles refer
 * to through one aggregation that joins product, price, stock, price table and promotion data.
 * Each nozzle is filled with its product, and each tank is given the people and the filled
 * nozzles.
 */
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Data;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class TanqueRepositoryRead32 : TanqueRepositoryRead
    {
        public TanqueRepositoryRead32(IPessoaRepositoryRead pessoaRepositoryRead,
            IBicoRepositoryRead bicoRepositoryRead) : base(pessoaRepositoryRead,bicoRepositoryRead)
        {
        }

        public override IEnumerable<Tanque> Find(ISpecification<Tanque> specification)
        {
            var tanques = Collection.Find(specification.SatisfiedBy()).ToList();

            // Ids from all pumps of all tanks are gathered first, so people are read in one query
            // rather than one per pump.
            var refBomba = tanques.SelectMany(x => x.Bombas.Select(b => b.PessoaReferencia)).ToListEmptyWhenNull();
            var pessoas = GetCollection<Pessoa>().Find(Builders<Pessoa>.Filter.In(x => x.Id, refBomba)).ToList();

            var refBicos = tanques.SelectMany(x => x.Bombas.SelectMany(i => i.BicosReferencia)).ToListEmptyWhenNull();
            var bicos = GetCollection<Bico>().Find(Builders<Bico>.Filter.In(x => x.Id, refBicos)).ToList();

            var refProdutosEmpresa = bicos.Select(x => x.ProdutoEmpresaReferencia).ToListEmptyWhenNull();
            // Each Unwind drops products with no matching product, price or stock document, so
            // those never reach the nozzles. The last two lookups join on Ativo and stay arrays.
            var produtosServicosEmpresa = GetCollection<ProdutoServicoEmpresa>().Aggregate().Match(Builders<ProdutoServicoEmpresa>.Filter.In(x => x.Id, refProdutosEmpresa))
                .Lookup(AggregateEx.CollectionName<ProdutoServico>(), "ProdutoServicoReferencia", "_id", "ProdutoServico").Unwind("ProdutoServico")
                .Lookup(AggregateEx.CollectionName<Preco>(), "PrecoReferencia", "_id", "Preco").Unwind("Preco")
                .Lookup(AggregateEx.CollectionName<Estoque>(), "EstoqueReferencia", "_id", "Estoque").Unwind("Estoque")
                .Lookup(AggregateEx.CollectionName<TabelaPreco>(), "ProdutoServico.Ativo", "Ativo", "Preco.TabelaPreco")
                .Lookup(AggregateEx.CollectionName<Promocao>(), "ProdutoServico.Ativo", "Ativo", "Preco.Promocao")
                .As<ProdutoServicoEmpresa>()
                .ToList();

            // Every tank gets the full people and nozzle lists, and the nozzle filling runs again
            // for each tank.
            foreach (var item in tanques)
                item.SetarInformacoesBombas(pessoas, bicos.Select(x => x.PreencherProdutoEmpresa(produtosServicosEmpresa)).ToListEmptyWhenNull());
            
            return tanques;
        }
    }
}
