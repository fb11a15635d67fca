/*
 * Reads Tanque documents from MongoDB along with their Bombas, each Bomba's manufacturer (a
 * Pessoa) and its Bicos, plus each Bico's product, price, stock, price tables and promotions. The
 * specification-only Find resolves all of this on the server in one aggregation that flattens
 * Tanque → Bomba → Bico and then regroups it. The paged and single-item reads instead take the
 * base repository's plain result and fill in manufacturers and Bicos through the injected Pessoa
 * and Bico repositories in Preencher. ObterPorCombustivel finds the Tanques whose Bicos use a
 * given product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class TanqueRepositoryRead : RepositoryEmpresaRead<Tanque>, ITanqueRepositoryRead
    {
        /// <summary>
        /// Used only by Preencher, which loads in one batch the Pessoa and Bico documents
        /// referenced from the Bombas.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IBicoRepositoryRead _bicoRepositoryRead;

        public TanqueRepositoryRead(IPessoaRepositoryRead pessoaRepositoryRead, IBicoRepositoryRead bicoRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _bicoRepositoryRead = bicoRepositoryRead;
        }

        /// <summary>
        /// Returns fully joined Tanques in a single aggregation rather than calling Preencher, so
        /// the joins happen server-side.
        /// </summary>
        public override IEnumerable<Tanque> Find(ISpecification<Tanque> specification)
        {
            // Each Unwind emits one document per array element, and with default options it drops
            // documents whose array or lookup result is empty. For example, a Tanque with 2 Bombas
            // of 3 Bicos each becomes 6 documents after the Bicos unwind. The first Group merges
            // them back into 2 (one per Tanque and Bomba), pushing the 3 Bicos into "bicos" and
            // keeping the last full document. $addFields writes that array back into the Bomba.
            // The second Group merges per Tanque, giving 1 document with 2 Bombas. ReplaceRoot
            // then restores the original Tanque shape with the rebuilt arrays. TabelaPreco and
            // Promocao are joined on matching Ativo values and left as arrays.
            var result = Collection.Aggregate()
                 .Match(specification.SatisfiedBy())
                 .Unwind(x => x.Bombas)
                 .Lookup(AggregateEx.CollectionName<Pessoa>(), "Bombas.PessoaReferencia", "_id", "Bombas.Fabricante")
                 .Unwind("Bombas.Fabricante")
                 .Lookup(AggregateEx.CollectionName<Bico>(), "Bombas.BicosReferencia", "_id", "Bombas.Bicos")
                 .Unwind("Bombas.Bicos")
                 .Lookup(AggregateEx.CollectionName<ProdutoServicoEmpresa>(), "Bombas.Bicos.ProdutoEmpresaReferencia", "_id", "Bombas.Bicos.ProdutoEmpresa")
                 .Unwind("Bombas.Bicos.ProdutoEmpresa")
                 .Lookup(AggregateEx.CollectionName<ProdutoServico>(), "Bombas.Bicos.ProdutoEmpresa.ProdutoServicoReferencia", "_id", "Bombas.Bicos.ProdutoEmpresa.ProdutoServico")
                 .Unwind("Bombas.Bicos.ProdutoEmpresa.ProdutoServico")
                 .Lookup(AggregateEx.CollectionName<Preco>(), "Bombas.Bicos.ProdutoEmpresa.PrecoReferencia", "_id", "Bombas.Bicos.ProdutoEmpresa.Preco")
                 .Unwind("Bombas.Bicos.ProdutoEmpresa.Preco")
                 .Lookup(AggregateEx.CollectionName<Estoque>(), "Bombas.Bicos.ProdutoEmpresa.EstoqueReferencia", "_id", "Bombas.Bicos.ProdutoEmpresa.Estoque")
                 .Unwind("Bombas.Bicos.ProdutoEmpresa.Estoque")
                 .Lookup(AggregateEx.CollectionName<TabelaPreco>(), "Bombas.Bicos.ProdutoEmpresa.ProdutoServico.Ativo", "Ativo", "Bombas.Bicos.ProdutoEmpresa.Preco.TabelaPreco")
                 .Lookup(AggregateEx.CollectionName<Promocao>(), "Bombas.Bicos.ProdutoEmpresa.ProdutoServico.Ativo", "Ativo", "Bombas.Bicos.ProdutoEmpresa.Preco.Promocao")
                 .Group(new BsonDocument {
                    { "_id", new BsonDocument { { "tanque_id", "$_id" }, { "bomba_id", "$Bombas._id" } } },
                    { "bicos", new BsonDocument { { "$push", "$Bombas.Bicos" } } },
                    { "item", new BsonDocument { { "$last", "$$ROOT" } } }
                 })
                 .AppendStage<BsonDocument>(new BsonDocument
                 {
                    { "$addFields",
                        new BsonDocument
                        {
                            { "item.Bombas.Bicos", "$bicos" }
                        }
                    }
                 })
                 .Group(new BsonDocument {
                    { "_id", new BsonDocument { { "tanque_id", "$item._id" } } },
                    { "bombas", new BsonDocument { { "$push", "$item.Bombas" } } },
                    { "item", new BsonDocument { { "$last", "$$ROOT" } } }
                 })
                 .AppendStage<BsonDocument>(new BsonDocument
                 {
                    { "$addFields",
                        new BsonDocument
                        {
                            { "item.item.Bombas", "$bombas" }
                        }
                    }
                 })
                 .ReplaceRoot<BsonDocument>("$item.item")
                 .As<Tanque>()
                 .ToList();

            return result;
        }
        /// <summary>
        /// Paged read that takes the company id from the caller's identity. It uses the base paging
        /// and then fills each Tanque on the returned page.
        /// </summary>
        public async Task<IPage<Tanque>> Find(ISpecification<Tanque> specification, string informacao, IUsuarioIdentity usuarioIdentity, Int16 pagina = 1, int tamanho = Int32.MaxValue, SortType pSort = SortType.None, Expression<Func<Tanque, object>> pOrderBy = null)
        {
            var tanques = await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);
            Preencher(tanques.Lista, usuarioIdentity.IdEmpresa);
            return tanques;
        }
        /// <summary>
        /// Same as the identity overload, but the company id is passed directly, so Bicos are
        /// filtered by that id.
        /// </summary>
        public async Task<IPage<Tanque>> Find(ISpecification<Tanque> specification, string informacao, string empresaId, Int16 pagina = 1, int tamanho = Int32.MaxValue, SortType pSort = SortType.None, Expression<Func<Tanque, object>> pOrderBy = null)
        {
            var tanques = await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);
            Preencher(tanques.Lista, empresaId);
            return tanques;
        }

        /// <summary>
        /// Needs two queries: first the ids of the Bicos whose product reference equals
        /// idCombustivel, then the Tanques having at least one Bomba that references any of those
        /// Bicos.
        /// </summary>
        public IEnumerable<Tanque> ObterPorCombustivel(ObjectId idCombustivel)
        {
            // Only the ids are projected, because the second query only tests reference
            // membership.
            var bicos = GetCollection<Bico>().Find(x => x.ProdutoEmpresaReferencia.Equals(idCombustivel)).Project(x => x.Id).ToList();
            // ElemMatch keeps a Tanque if any single Bomba has a BicosReferencia entry contained
            // in the list found above.
            var bombasFilter = Builders<Tanque>.Filter.ElemMatch(x => x.Bombas, b => b.BicosReferencia.Any(id => bicos.Contains(id)));
            return Collection.Find(bombasFilter).ToList();
        }
        /// <summary>
        /// Single-item read that fills the Tanque the same way the paged reads do, using the
        /// identity's company.
        /// </summary>
        public override Tanque GetOneBy<TField>(Expression<Func<Tanque, TField>> field, TField fieldData, IUsuarioIdentity usuarioIdentity)
        {
            var tanque = base.GetOneBy(field, fieldData, usuarioIdentity);
            Preencher(new List<Tanque> { tanque }, usuarioIdentity.IdEmpresa);
            return tanque;
        }
        /// <summary>
        /// Collects ids across all given Tanques so that Pessoas and Bicos are each fetched with
        /// one GetIn call instead of one query per Tanque or Bomba.
        /// </summary>
        private void Preencher(IEnumerable<Tanque> tanques, string empresaId)
        {
            var pessoasIds = tanques.SelectMany(x => x.Bombas.Select(b => b.PessoaReferencia));
            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, pessoasIds);

            var bicosIds = tanques.SelectMany(tanque => tanque.Bombas.SelectMany(bomba => bomba.BicosReferencia));
            // Unlike the Pessoa lookup, Bicos are restricted to empresaId.
            var bicos = _bicoRepositoryRead.GetIn(x => x.Id, bicosIds, empresaId);

            // Each Tanque receives the full fetched lists and matches its own references inside
            // SetarInformacoesBombas.
            foreach (var tanque in tanques)
            {
                tanque.SetarInformacoesBombas(pessoas, bicos);
            }
        }
    }
}
