/*
 * Builds a stock-turnover report for products by combining a MongoDB aggregation over
 * product-company documents with two in-memory lists of stock quantity records. The method first
 * assembles a specification from its optional filters. It then joins each product-company document
 * to its product, subgroup and stock, and filters the result with that specification. Finally it
 * loads the quantity records from the start date on and pairs them with every matched product to
 * build one turnover entry per product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead: RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
    {
        /// <summary>
        /// Every filter argument is optional: null or blank references add no condition, and
        /// consolidado decides whether all companies or only the caller's company are included.
        /// </summary>
        public async Task<IEnumerable<RotatividadeProdutoEmpresa>> ObterRelatorioRotatividadeConsolidado(DateTime dataInicial, DateTime dataFinal, string fornecedorReferencia, string subgrupoReferencia, string marcaReferencia, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            // When consolidado is true the base specification accepts every company; otherwise it
            // starts from the current user's IdEmpresa.
            ISpecification<ProdutoServicoEmpresa> specification = consolidado
                ? EntityBaseSpecification<ProdutoServicoEmpresa>.All()
                : EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(usuarioIdentity.IdEmpresa);

            specification = ProdutoServicoSpecifications.PorTipoProduto(specification);

            if (!string.IsNullOrWhiteSpace(subgrupoReferencia))
                specification = ProdutoServicoEmpresaSpecifications.PorSubGrupo(specification, subgrupoReferencia);

            if (!string.IsNullOrWhiteSpace(marcaReferencia))
                specification = ProdutoServicoEmpresaSpecifications.PorMarca(specification, marcaReferencia);

            // Products of the supplier are found through the relation collection, and the
            // specification is narrowed to their ProdutoServicoEmpresaReferencia values. Each
            // relation item is cast to its persistence type, so an item of another type would
            // throw InvalidCastException. A supplier with no relations leaves an empty reference
            // list.
            if (!string.IsNullOrEmpty(fornecedorReferencia))
            {
                var collectionRelacaoProdutoFornecedor = this.GetCollection<ItemRelacaoProdutoServicoEmpresaFornecedor>();
                var produtosServicosReferenciasPorFornecedor = collectionRelacaoProdutoFornecedor.Find(x => x.FornecedorReferencia.Equals(Domain.Core.HelperObjectId.TryParseReferencia(fornecedorReferencia))).ToList();
                specification = ProdutoServicoEmpresaSpecifications.PorProdutosServicosEmpresaReferencia(specification, produtosServicosReferenciasPorFornecedor.Select(p => ((ItemRelacaoProdutoServicoEmpresaFornecedorPersistencia)p).ProdutoServicoEmpresaReferencia));
            }
            // The lookups and unwinds run before the Match, so every document is joined first.
            // PreserveNullAndEmptyArrays keeps a product whose product, subgroup or stock is
            // missing, leaving that field null instead of dropping the document.
            var produtoEmpresa = await this.Collection
                            .Aggregate()
                            .Lookup<ProdutoServicoEmpresa>(AggregateEx.CollectionName<ProdutoServico>(),
                                "ProdutoServicoReferencia", "_id", "ProdutoServico")
                            .Unwind<ProdutoServicoEmpresa>("ProdutoServico",
                                new AggregateUnwindOptions<ProdutoServicoEmpresa>() { PreserveNullAndEmptyArrays = true})
                            .Lookup<ProdutoServicoEmpresa>(AggregateEx.CollectionName<SubGrupo>(), "ProdutoServico.SubGrupoReferencia",
                                            "_id", "ProdutoServico.SubGrupo")
                            .Unwind<ProdutoServicoEmpresa>("ProdutoServico.SubGrupo",
                                new AggregateUnwindOptions<ProdutoServicoEmpresa>() { PreserveNullAndEmptyArrays = true })
                            .Lookup<ProdutoServicoEmpresa>(AggregateEx.CollectionName<Estoque>(),
                                "EstoqueReferencia", "_id", "Estoque")
                            .Unwind<ProdutoServicoEmpresa>("Estoque",
                                new AggregateUnwindOptions<ProdutoServicoEmpresa>() { PreserveNullAndEmptyArrays = true })
                            .Match(specification.SatisfiedBy())
                            .As<ProdutoEmpresa>()
                            .ToListAsync();

            var dataInicialPadrao = dataInicial.Date;

            // ObjectIds begin with a seconds timestamp, so an id generated for midnight of
            // dataInicial acts as a lower bound on creation time for the Id comparison below.
            var idInicial = ObjectId.GenerateNewId(dataInicialPadrao);

            // Movement records are filtered by their own DataEmissao, and the whole matching set
            // is loaded into memory.
            var estoqueQuantidadeMovimentacao = this
                .GetCollection<EstoqueQuantidade>()
                .AsQueryable()
                .Where(x => ((EstoqueQuantidadeMovimentacao)x).DataEmissao >= dataInicial.Date).ToList();

            // Quantity records that are not movements have no emission date here, so they are
            // filtered by when their Id was created.
            var estoqueQuantidadeDiferenteMovimentacao = this
                .GetCollection<EstoqueQuantidade>()
                .AsQueryable()
                .Where(x => !(x is EstoqueQuantidadeMovimentacao) && x.Id >= idInicial).ToList();

            // Select is lazy: the turnover objects are built each time the returned sequence is
            // enumerated, reusing the same in-memory lists.
            var relacao = produtoEmpresa
                .Select(produtoEmpresa1 => new RotatividadeProdutoEmpresa(produtoEmpresa1.Estoque, produtoEmpresa1.ProdutoServico, dataFinal,
                    estoqueQuantidadeMovimentacao.OfType<EstoqueQuantidadeMovimentacao>(),
                    estoqueQuantidadeDiferenteMovimentacao, false));

            return relacao;
        }        
    }
}
