/*
 * Builds stock-count items for one company's active products, leaving out the ids the caller
 * passes. A MongoDB aggregation filters the company's records, joins each one to its
 * ProdutoServico, and keeps only ProdutoEmpresa entries whose joined item is active. It then
 * projects the id, description, internal code, and the stock and price references. Two further
 * queries load the referenced Estoque and Preco documents, and each aggregation row is matched to
 * them in memory to build an ItemConferenciaEstoque.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConferenciasEstoque;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>,
        IProdutoServicoEmpresaRepositoryRead
    {
        public async Task<IEnumerable<ItemConferenciaEstoque>> ObtenhaTodosProdutosDiferentesDos(
            IEnumerable<ObjectId> produtosServicosEmpresa, ObjectId empresaReferencia)
        {
            // Not(In(...)) drops the ids given by the caller; with an empty list nothing is
            // dropped.
            var removerProdutoServicoEmpresaIds =
                Builders<ProdutoServicoEmpresa>.Filter.Not(
                    Builders<ProdutoServicoEmpresa>.Filter.In(x => x.Id, produtosServicosEmpresa));
            var produtosEmpresaIds =
                Builders<ProdutoServicoEmpresa>.Filter.Eq(x => x.EmpresaReferencia, empresaReferencia);

            // Unwinding with PreserveNullAndEmptyArrays keeps records that have no joined
            // ProdutoServico, but the later Match requires Ativo to be true, so those records are
            // removed there.
            var unwindOption = new AggregateUnwindOptions<ProdutoServicoEmpresa>
            {
                PreserveNullAndEmptyArrays = true
            };
            var result = await Collection.Aggregate().Match(
                    Builders<ProdutoServicoEmpresa>.Filter.And(produtosEmpresaIds, removerProdutoServicoEmpresaIds))
                .Lookup<ProdutoServicoEmpresa, ProdutoServico, ProdutoServicoEmpresa>(
                    AggregateEx.CollectionName<ProdutoServico>(), "ProdutoServicoReferencia", "_id",
                    "ProdutoServico")
                .Unwind("ProdutoServico", unwindOption)
                .Match(x => x is ProdutoEmpresa && x.ProdutoServico.Ativo)
                .As<ProdutoEmpresa>()
                .Project(_ => new
                {
                    _.Id,
                    _.ProdutoServico.Descricao,
                    _.ProdutoServico.CodigoInterno,
                    _.EstoqueReferencia,
                    _.PrecoReferencia
                })
                .ToListAsync();

            var estoqueIds = result.Select(x => x.EstoqueReferencia);
            // A single In query fetches every referenced stock at once instead of one query per
            // product.
            var estoques = GetCollection<Estoque>().Find(Builders<Estoque>.Filter.In(x => x.Id, estoqueIds))
                .ToList();

            var precoIds = result.Select(x => x.PrecoReferencia);
            var precos = GetCollection<Preco>().Find(Builders<Preco>.Filter.In(x => x.Id, precoIds))
                .ToList();

            var consultaConferenciaEstoque = new List<ItemConferenciaEstoque>();
            foreach (var produtoEmpresa in result)
            {
                var estoque = estoques.FirstOrDefault(x => x.Id.Equals(produtoEmpresa.EstoqueReferencia));
                var preco = precos.FirstOrDefault(x => x.Id.Equals(produtoEmpresa.PrecoReferencia));

                // ComPreco uses 0 when no Preco matched or its Custo is absent.
                consultaConferenciaEstoque.Add(ItemConferenciaEstoque.Criar()
                    .ComProdutoServicoEmpresaReferencia(produtoEmpresa.Id.ToString())
                    .ComDescricao(produtoEmpresa.Descricao)
                    .ComCodigo(produtoEmpresa.CodigoInterno).ComEstoqueSistema(estoque.ObterEstoqueMovimentacao(null))
                    .ComPreco(preco?.Custo?.Valor ?? 0));
            }


            return consultaConferenciaEstoque;
        }
    }
}
