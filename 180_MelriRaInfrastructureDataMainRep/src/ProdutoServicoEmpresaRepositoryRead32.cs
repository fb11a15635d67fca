/*
 * Serves company-level product/service records by sending every query through the AggregateEx "32"
 * pipeline builders instead of the base repository's own queries. Each result set, except the one
 * from ObterProdutosServicosPorLocalizacao, goes through the inherited
 * PreencherTributacoesEstaduais before it is returned. Find and FindOne take the specification's
 * filter directly. The paging, id-list and product-field methods first build MongoDB filter
 * definitions and pass them to AggregateComFiltroProdutoServicoEmpresa32.
 * ObterProdutosServicosPorLocalizacao builds its own $lookup/$unwind pipeline and returns the
 * joined ProdutoServico documents rather than the company records.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;
using System.Linq;
using System;
using System.Linq.Expressions;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class ProdutoServicoEmpresaRepositoryRead32 : ProdutoServicoEmpresaRepositoryRead
    {
        public ProdutoServicoEmpresaRepositoryRead32(IRepositoryRead<ProdutoServico> produtoServicoRepositoryRead, IPrecoRepositoryRead precoRepositoryRead, IRepositoryRead<Estoque> estoqueRepositoryRead, IEstoqueQuantidadeRepositoryRead estoqueQuantidadeRepositoryRead, IEstoqueRepositoryWrite estoqueRepositoryWrite, TributacaoFederalRepositoryRead tributacaoFederalRepositoryRead, IEstoqueFisicoQuantidadeRepositoryWrite estoqueFisicoQuantidadeRepositoryWrite) : base(produtoServicoRepositoryRead, precoRepositoryRead, estoqueRepositoryRead, estoqueQuantidadeRepositoryRead, estoqueRepositoryWrite, tributacaoFederalRepositoryRead, estoqueFisicoQuantidadeRepositoryWrite)
        {
        }

        /// <summary>
        /// Runs the pipeline with the specification's filter and three empty strings as its
        /// remaining arguments. The results are materialized into an array because
        /// PreencherTributacoesEstaduais is given an array.
        /// </summary>
        public override IEnumerable<ProdutoServicoEmpresa> Find(ISpecification<ProdutoServicoEmpresa> specification)
        {
            var subResults =
                AggregateEx.AggregateProdutoServicoEmpresa32(Collection.Aggregate(), specification.SatisfiedBy(), "", "", "").As<ProdutoServicoEmpresa>().ToList()
                    .ToArray();
            return PreencherTributacoesEstaduais(subResults);
        }

        /// <summary>
        /// Pages are 1-based: with pagina 3 and tamanho 20, Skip is 20 * (3 - 1) = 40 and at most
        /// 20 records come back. The company filter is combined with filtro through And, so results
        /// never cross companies.
        /// </summary>
        protected override IPage<ProdutoServicoEmpresa> ObterPaginaProdutoServicoEmpresa(string idEmpresa, FilterDefinition<ProdutoServicoEmpresa> filtro, short pagina, int tamanho, SortType pSort = SortType.Ascending, Expression<Func<ProdutoServicoEmpresa, dynamic>> pOrderBy = null, FilterDefinition<ProdutoServicoEmpresa> filterAtivo = null)
        {
            // ObjectId.Parse throws a FormatException when idEmpresa is not a valid ObjectId
            // string, so callers must pass a well-formed id.
            var filterId = Builders<ProdutoServicoEmpresa>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(idEmpresa));

            var result = AggregateEx.AggregateComFiltroProdutoServicoEmpresa32(Collection, Builders<ProdutoServicoEmpresa>.Filter.And(filterId, filtro), filterAtivo)
                .As<ProdutoServicoEmpresa>()
                .Sort(pSort == SortType.Ascending && !HelperObject.IsNull(pOrderBy) ?
                    Builders<ProdutoServicoEmpresa>.Sort.Ascending(pOrderBy) :
                    pSort == SortType.Descending && !HelperObject.IsNull(pOrderBy) ?
                    Builders<ProdutoServicoEmpresa>.Sort.Descending(pOrderBy) :
                    Builders<ProdutoServicoEmpresa>.Sort.Ascending(x => x.Id))
                .Skip(tamanho * (pagina - 1))
                .Limit(tamanho)
                .ToList();
            return new Page<ProdutoServicoEmpresa>(pagina, tamanho, PreencherTributacoesEstaduais(result.ToArray()));
        }

        /// <summary>
        /// Takes at most the first matching document, passes that single item through
        /// PreencherTributacoesEstaduais, and returns the first element of what comes back.
        /// </summary>
        public override ProdutoServicoEmpresa FindOne(ISpecification<ProdutoServicoEmpresa> specification)
        {
            var subResult =
                AggregateEx.AggregateProdutoServicoEmpresa32(Collection.Aggregate(), specification.SatisfiedBy(), "", "", "")
                    .As<ProdutoServicoEmpresa>()
                    .FirstOrDefault();
            return PreencherTributacoesEstaduais(subResult).FirstOrDefault();
        }

        /// <summary>
        /// Async twin of AggregateInSync. It builds the same Id-in-list filter and passes null as
        /// the third pipeline argument, where the paging method can pass filterAtivo.
        /// </summary>
        public override async Task<IEnumerable<ProdutoServicoEmpresa>> AggregateIn(
            IEnumerable<ObjectId> lista)
        {

            var filtroPreco = Builders<ProdutoServicoEmpresa>.Filter.In(x => x.Id, lista);

            var subResult = await AggregateEx.AggregateComFiltroProdutoServicoEmpresa32(Collection, filtroPreco, null)
                .ToListAsync();

            return PreencherTributacoesEstaduais(subResult.ToArray());
        }

        /// <summary>
        /// Blocking version of AggregateIn with the same filter and pipeline. It needs no company
        /// filter because the ids already identify specific records.
        /// </summary>
        public override IEnumerable<ProdutoServicoEmpresa> AggregateInSync(IEnumerable<ObjectId> lista)
        {
            var filtroPreco = Builders<ProdutoServicoEmpresa>.Filter.In(x => x.Id, lista);

            var subResult = AggregateEx.AggregateComFiltroProdutoServicoEmpresa32(Collection, filtroPreco, null)
                .ToList();

            return PreencherTributacoesEstaduais(subResult.ToArray());
        }

        /// <summary>
        /// Finds this company's records for a set of products. When TField is ObjectId, the values
        /// in fieldData are used directly as product ids and the field expression is not used.
        /// Otherwise the products whose field matches fieldData are loaded first, and their ids are
        /// used.
        /// </summary>
        public override IEnumerable<ProdutoServicoEmpresa> GetInProdutoServico<TField>(Expression<Func<ProdutoServico, TField>> field, IEnumerable<TField> fieldData,
            string empresaReferencia)
        {
            IEnumerable<ObjectId> lista;
            if (typeof(TField) == typeof(ObjectId))
            {
                lista = fieldData.OfType<ObjectId>();
            }
            else
            {
                // ToList materializes the id list once, so the product lookup runs a single time
                // before the filter is built.
                lista = ProdutoServicoRepositoryRead.GetIn(field, fieldData).Select(x => x.Id).ToList();
            }

            var filtroEmpresa = EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(empresaReferencia).SatisfiedBy();

            var filtroProduto = Builders<ProdutoServicoEmpresa>.Filter.In(x => x.ProdutoServicoReferencia, lista);

            var result = AggregateEx.AggregateComFiltroProdutoServicoEmpresa32(Collection, Builders<ProdutoServicoEmpresa>.Filter.And(filtroEmpresa,filtroProduto), null).As<ProdutoServicoEmpresa>()
                .ToList();

            return PreencherTributacoesEstaduais(result.ToArray());
        }
        /// <summary>
        /// Returns a page of products whose search information, on either the company record or the
        /// joined product, matches informacao. The results are limited to the user's company and
        /// sorted by product description.
        /// </summary>
        protected override async Task<IPage<ProdutoServico>> ObterProdutosServicosPorLocalizacao(ISpecification<ProdutoServico> specification, string informacao,
            IUsuarioIdentity usuarioIdentity, int tamanho, short pagina)
        {
            // Whether to return active or inactive products is decided from text: if the rendered
            // specification filter contains "Not", only records whose joined product has Ativo
            // false are matched; otherwise only records with active products are matched.
            var specificationAtivo = specification.SatisfiedBy().ToString().Contains("Not")
                ? Builders<ProdutoServicoEmpresa>.Filter.Where(x => !x.ProdutoServico.Ativo)
                : Builders<ProdutoServicoEmpresa>.Filter.Where(x => x.ProdutoServico.Ativo);

            // Joins each company record to its ProdutoServico through ProdutoServicoReferencia.
            // The unwind turns the one-element array into a single object, and
            // PreserveNullAndEmptyArrays keeps records that have no matching product.
            var elb =
                Collection.Aggregate()
                    .Lookup(AggregateEx.CollectionName<ProdutoServico>(), "ProdutoServicoReferencia", "_id",
                        "ProdutoServico")
                    .Unwind("ProdutoServico", new AggregateUnwindOptions<ProdutoServicoEmpresa> { PreserveNullAndEmptyArrays = true });

            // The search text may match either the company record's InformacoesPesquisa or the
            // product's InformacoesPesquisa, which is why the two filters are combined with Or.
            var objects = await
                elb.Match(Builders<ProdutoServicoEmpresa>.Filter.And(
                        Builders<ProdutoServicoEmpresa>.Filter.Eq(x => x.EmpresaReferencia,
                                HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)),
                                specificationAtivo,
                        Builders<ProdutoServicoEmpresa>.Filter.Or(GetFilterInformacaoPesquisa<ProdutoServicoEmpresa>(x => x.InformacoesPesquisa, informacao), GetFilterInformacaoPesquisa<ProdutoServicoEmpresa>(x => x.ProdutoServico.InformacoesPesquisa, informacao))))
                    .Sort(Builders<ProdutoServicoEmpresa>.Sort.Ascending(x => x.ProdutoServico.Descricao))
                    .Skip(tamanho * (pagina - 1))
                    .Limit(tamanho).ToListAsync();
            // Only the joined ProdutoServico of each record is returned, so callers get products
            // and not company records.
            return new Page<ProdutoServico>(pagina, tamanho, objects.Select(x => x.ProdutoServico));
        }
    }
}
