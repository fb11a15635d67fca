/*
 * Writes a batch of company products and services to MongoDB together with their dependent
 * records, and can apply accumulated stock adjustments. AddAsync fans the batch out to the private
 * helpers, which insert products and their lookup identifiers, then stocks and their quantities,
 * then prices and their items. Only after these does it store the batch's own entities and update
 * the internal-code sequence document. AtualizarEstoquesAsync works separately, applying the
 * values from a static collection of complementary stock entries to existing stock documents.
 */
using TalriBex.Framework.DomainUtil.Repositories.Interfaces;
using TalriBex.Framework.Helpers;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.DomainUtil.Repositories
{
    /// <summary>
    /// Each child entity type has its own injected write repository, while the base class supplies
    /// direct collection access for the sequence and stock updates.
    /// </summary>
    public class ProdutoServicoEmpresaConversorRepositoryWrite : RepositoryBaseWrite<ProdutoServicoEmpresa>, IProdutoServicoEmpresaConversorRepositoryWrite
    {
        /// <summary>
        /// Receives one identifier per internal code and one per non-empty barcode, each pointing
        /// to the owning product/service id.
        /// </summary>
        private readonly IRepositoryBaseWrite<Identificador> _identificadorRepositoryWrite;
        private readonly IRegistroPafEcfRepositoryWrite _registroPafEcfRepositoryWrite;

        private readonly IRepositoryBaseWrite<ProdutoServico> _produtoServicoRepositoryWrite;
        private readonly IRepositoryBaseWrite<Estoque> _estoqueRepositoryWrite;
        private readonly IRepositoryBaseWrite<EstoqueQuantidade> _estoqueQuantidadeRepositoryWrite;
        private readonly IRepositoryPafBaseWrite<Preco> _precoRepositoryPafWrite;
        private readonly IRepositoryBaseWrite<ItemPreco> _itemPrecoRepositoryPafWrite;
        private readonly IRepositoryBaseWrite<ProdutoServicoEmpresa> _produtoServicoEmpresaRepositoryWrite;

        public ProdutoServicoEmpresaConversorRepositoryWrite(IRepositoryBaseWrite<Identificador> identificadorRepositoryWrite, IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite, IRepositoryBaseWrite<ProdutoServico> produtoServicoRepositoryWrite, IRepositoryBaseWrite<Estoque> estoqueRepositoryWrite, IRepositoryBaseWrite<EstoqueQuantidade> estoqueQuantidadeRepositoryWrite, IRepositoryPafBaseWrite<Preco> precoRepositoryPafWrite, IRepositoryBaseWrite<ItemPreco> itemPrecoRepositoryPafWrite, IRepositoryBaseWrite<ProdutoServicoEmpresa> produtoServicoEmpresaRepositoryWrite)
        {
            _identificadorRepositoryWrite = identificadorRepositoryWrite;
            _registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;

            _produtoServicoRepositoryWrite = produtoServicoRepositoryWrite;
            _estoqueRepositoryWrite = estoqueRepositoryWrite;
            _estoqueQuantidadeRepositoryWrite = estoqueQuantidadeRepositoryWrite;
            _precoRepositoryPafWrite = precoRepositoryPafWrite;
            _itemPrecoRepositoryPafWrite = itemPrecoRepositoryPafWrite;
            _produtoServicoEmpresaRepositoryWrite = produtoServicoEmpresaRepositoryWrite;
        }

        /// <summary>
        /// The dependent records are inserted before the entities that reference them, in the order
        /// products, stocks, prices.
        /// </summary>
        public override async Task AddAsync(IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            //PRODUTOS
            await AddProdutoServicoAsync(produtosServicosEmpresa.Select(p => p.ProdutoServico).ToList());

            //ESTOQUES
            await AddEstoqueAsync(produtosServicosEmpresa.Where(p => p is ProdutoEmpresa).Select(p => ((ProdutoEmpresa)p).Estoque).ToList());

            //PRECOS
            await AddPrecoAsync(produtosServicosEmpresa.Select(p => p.Preco).ToList());

            await _produtoServicoEmpresaRepositoryWrite.AddAsync(produtosServicosEmpresa);

            //AUTO INCREMENT DO CODIGO INTERNO
            var codigosInterno = produtosServicosEmpresa
                .Where(p => p.ProdutoServico.CodigoInterno.Length < 8 && p.ProdutoServico.CodigoInterno.All(char.IsDigit))
                .Select(p => p.ProdutoServico.CodigoInterno.ToLong())
                .ToList();

            // With no qualifying code, the counter is written as 0.
            long maxValor = 0;

            if (codigosInterno.Any())
            {
                // In the example above this gives 12, so the sequence counter becomes 12.
                maxValor = codigosInterno.Max();
            }

            // The sequence document is keyed by the type name "ProdutoServico".
            var filter = Builders<Sequencia>.Filter.Eq(x => x.Id, typeof(ProdutoServico).Name);
            // Set overwrites the counter with this batch's maximum. It does not keep any larger
            // value already stored.
            var updateDefinition = Builders<Sequencia>.Update.Set(x => x.Contador, maxValor);
            var atualizacao = new FindOneAndUpdateOptions<Sequencia>
            {
                IsUpsert = true,
                ReturnDocument = ReturnDocument.After
            };
            // The call is synchronous, and the returned document is discarded. IsUpsert creates
            // the sequence document if it does not exist yet.
            GetCollection<Sequencia, string>().FindOneAndUpdate(filter, updateDefinition, atualizacao);
        }

        private async Task AddProdutoServicoAsync(IEnumerable<ProdutoServico> produtosServicos)
        {
            await _produtoServicoRepositoryWrite.AddAsync(produtosServicos);

            // Every product/service gets an identifier built from its internal code, whatever the
            // format of that code.
            await _identificadorRepositoryWrite.AddAsync(produtosServicos.Select(produtoServico => new Identificador(produtoServico.CodigoInterno, produtoServico.Id)).ToList());

            // Services and products without a barcode are skipped, so this list can be empty. The
            // guard below avoids inserting an empty batch.
            var produtos = produtosServicos
                .OfType<Produto>()
                .Where(produto => produto.CodigoBarras.IsNotNullOrEmpty())
                .Select(produto => new Identificador(produto.CodigoBarras, produto.Id))
                .ToList();

            if (produtos.Any())
            {
                await _identificadorRepositoryWrite.AddAsync(produtos);
            }

            // The PAF-ECF register numbering is advanced by the number of products/services in the
            // batch.
            _registroPafEcfRepositoryWrite.AtualizarNumeroRegistroPafEcf(produtosServicos.Count());
        }

        private async Task AddEstoqueAsync(IEnumerable<Estoque> estoques)
        {
            // Returns before any insert when the batch has no stocks. Quantities are then never
            // reached.
            if (!estoques.Any())
            {
                return;
            }

            await _estoqueRepositoryWrite.AddAsync(estoques);

            // The quantities of all stocks are flattened into one list so they go out as a single
            // insert.
            var estoquesQuantidades = estoques.SelectMany(e => e.Quantidades).ToList();

            if (!estoquesQuantidades.Any())
            {
                return;
            }

            await _estoqueQuantidadeRepositoryWrite.AddAsync(estoquesQuantidades);
        }

        /// <summary>
        /// Unlike the stock helper, this has no empty check. Every item's Preco is passed on, and
        /// its Itens are flattened into one insert.
        /// </summary>
        private async Task AddPrecoAsync(IEnumerable<Preco> precos)
        {
            await _precoRepositoryPafWrite.AddAsync(precos);

            await _itemPrecoRepositoryPafWrite.AddAsync(precos.SelectMany(e => e.Itens).ToList());
        }

        public async Task AtualizarEstoquesAsync()
        {
            // Each value of the static EstoquesComplementares collection is applied to the stored
            // stock with the same Id.
            foreach (var estoque in TalriBex.Framework.Models.Movimentacoes.Objects.Estoque.EstoqueComplementar.EstoquesComplementares.Select(e => e.Value))
            {
                // Purchase quantity and purchase total are incremented. The last-purchase date and
                // price and the last-sale date are replaced.
                var listaUpdate = new List<UpdateDefinition<Estoque>>
                {
                    Builders<Estoque>.Update.Inc(x => x.QuantidadeCompra, estoque.QuantidadeCompra),
                    Builders<Estoque>.Update.Inc(x => x.TotalCompra, estoque.TotalCompra),
                    Builders<Estoque>.Update.Set(x => x.DataUltimaCompra, estoque.DataUltimaCompra),
                    Builders<Estoque>.Update.Set(x => x.PrecoUltimaCompra, estoque.PrecoUltimaCompra),
                    Builders<Estoque>.Update.Set(x => x.DataUltimaVenda, estoque.DataUltimaVenda),
                };

                // One round trip per entry. ObjectId.Parse throws on an Id that is not a valid
                // ObjectId. No upsert is requested, so an Id with no matching stock updates
                // nothing.
                await GetCollection<Estoque>().FindOneAndUpdateAsync(
                            Builders<Estoque>.Filter.Eq(x => x.Id, ObjectId.Parse(estoque.Id)),
                            Builders<Estoque>.Update.Combine(listaUpdate)
                            );
            }
        }
    }
}
