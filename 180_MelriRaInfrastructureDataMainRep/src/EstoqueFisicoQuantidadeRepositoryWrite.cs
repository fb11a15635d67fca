/*
 * Keeps per-product physical stock records in MongoDB in step with product stock, internal
 * transfers, stock movements, assembly compositions and production orders. Most write paths follow
 * the same sequence. First they find the record for a physical stock and product pair, creating
 * one with zero stock if it is missing. Next they push item-level entries without duplicates. Then
 * each quantity item is applied, either by incrementing a matching quantity entry or by appending
 * a new one, and the item rows are inserted. The default physical stocks for entry, exit and
 * production come from the company's Configuracao document.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Logging;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class EstoqueFisicoQuantidadeRepositoryWrite : RepositoryBaseWrite<EstoqueFisicoQuantidade>, IEstoqueFisicoQuantidadeRepositoryWrite
    {
        /// <summary>
        /// Runs an aggregation over the company's ProdutoServicoEmpresa documents, keeping only
        /// ProdutoEmpresa. It joins each to its Estoque through EstoqueReferencia and unwinds the
        /// join. Unwind drops products with no matching Estoque document. One quantity record is
        /// then added per remaining product in the given physical stock.
        /// </summary>
        public async void GerarEstoqueFisicoQuantidadeProdutos(EstoqueFisico estoqueFisico)
        {
            var estoquesProdutos = GetCollection<ProdutoServicoEmpresa>().Aggregate()
                                                .Match(x => x.EmpresaReferencia.Equals(estoqueFisico.EmpresaReferencia) && x is ProdutoEmpresa)
                                                .Lookup(AggregateEx.CollectionName<Estoque>(), "EstoqueReferencia", "_id", "Estoque")
                                                .Unwind("Estoque")
                                                .As<ProdutoEmpresa>();

            await estoquesProdutos.ForEachAsync(produtoEmpresa => AdicionarEstoqueFisicoQuantidade(produtoEmpresa, estoqueFisico.Id));
        }

        /// <summary>
        /// Builds the record from the product's own stock. Normal stocks pass their plain
        /// Quantidade, and other stocks pass the IEstoqueBase item list. Any exception is logged
        /// with the ProdutoEmpresa id and swallowed. Success and failure both return a no-op
        /// delegate, so callers cannot tell them apart.
        /// </summary>
        private Action AdicionarEstoqueFisicoQuantidade(ProdutoEmpresa produtoEmpresa, ObjectId estoqueFisicoreId)
        {
            try
            {
                var estoqueFisicoQuantidade = FluentFactory<EstoqueFisicoQuantidadeFactory>.Init().SetarEstoqueFisicoReferencia(estoqueFisicoreId)
                                                                           .SetarProdutoReferencia(((ProdutoServicoEmpresa)produtoEmpresa).ProdutoServicoReferencia)
                                                                                                    .SetarEstoque(produtoEmpresa.Estoque.Criar<object>(produtoEmpresa.Estoque.IsNormal ? (object)produtoEmpresa.Estoque.Quantidade : produtoEmpresa.Estoque.To<IEstoqueBase>().Itens))
                                                                           .Criar();

                // Item rows are written only for positive stock. With a quantity of 0 the record
                // is still added, but no EstoqueFisicoQuantidadeItem rows are created.
                if (estoqueFisicoQuantidade.Estoque.Quantidade > 0)
                {
                    var itensEstoque = estoqueFisicoQuantidade.ObterEstoqueFisicoQuantidadeItens();

                    // Guards InsertMany so it is not called with an empty sequence.
                    if (itensEstoque.Any())
                        GetCollection<EstoqueFisicoQuantidadeItem>().InsertMany(itensEstoque);
                }

                Add(estoqueFisicoQuantidade);

                return () => { };
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError($"Falha ao adicionar estoque físico quantidade ProdutoEmpresaID:{produtoEmpresa.Id} " + ex.Message);

                return () => { };
            }
        }

        /// <summary>
        /// Creates a zero-stock record for a single product in the given physical stock and returns
        /// it. It does not check whether one already exists.
        /// </summary>
        public EstoqueFisicoQuantidade GerarEstoqueFisicoQuantidadeProdutos(EstoqueFisico estoqueFisico, ObjectId produtoReferencia)
        {
            return CriarEstoqueFisicoQuantidade(estoqueFisico.EmpresaReferencia, estoqueFisico.Id, produtoReferencia);
        }

        /// <summary>
        /// Looks up the company's product link by product reference and joins its Estoque as in the
        /// bulk path. It takes the first match and seeds the new record with an Estoque created at
        /// quantity 0, of the same kind as the product's stock.
        /// </summary>
        private EstoqueFisicoQuantidade CriarEstoqueFisicoQuantidade(ObjectId empresaReferencia, ObjectId estoqueFisicoReferencia, ObjectId produtoReferencia)
        {

            var produtoEmpresa = this.GetCollection<ProdutoServicoEmpresa>()
                                                            .Aggregate()
                                                            .Match(x => x.EmpresaReferencia.Equals(empresaReferencia) 
                                                                            && x.ProdutoServicoReferencia.Equals(produtoReferencia))
                                                            .Lookup(AggregateEx.CollectionName<Estoque>(), "EstoqueReferencia", "_id", "Estoque")
                                                            .Unwind("Estoque")
                                                            .As<ProdutoEmpresa>()
                                                            .FirstOrDefault();

            var estoqueFisicoQuantidade = FluentFactory<EstoqueFisicoQuantidadeFactory>.Init().SetarEstoqueFisicoReferencia(estoqueFisicoReferencia)
                                                       .SetarProdutoReferencia(((ProdutoServicoEmpresa)produtoEmpresa).ProdutoServicoReferencia)
                                                                                .SetarEstoque(produtoEmpresa.Estoque.Criar(0))
                                                       .Criar();
            Add(estoqueFisicoQuantidade);

            return estoqueFisicoQuantidade;
        }

        /// <summary>
        /// Steps run in a fixed order. Item-level entries are pushed into both the origin and
        /// destination records first. Quantities are applied and item rows inserted next. The
        /// movement document is stored last, so an exception in an earlier step leaves no movement
        /// document behind.
        /// </summary>
        public async Task SalvarMovimentacaoInternaAsync(EstoqueFisicoMovimentacaoInterna movimentacaoInterna)
        {
            var itens = movimentacaoInterna.ObterEstoqueFisicoItens();

            foreach (var estoqueFisicoMovimentacaoInternaItem in movimentacaoInterna.Itens)
            {
                AtualizarItensEstoque(estoqueFisicoMovimentacaoInternaItem);
            }

            await AdicionarEstoqueFisicoQuantidadeItem(itens);

            GetCollection<EstoqueFisicoMovimentacaoInterna>().InsertOne(movimentacaoInterna);
        }

        /// <summary>
        /// Applies each item's quantity one at a time, awaiting each update before the next. All
        /// rows are inserted together only after every update has completed.
        /// </summary>
        private async Task AdicionarEstoqueFisicoQuantidadeItem(IEnumerable<EstoqueFisicoQuantidadeItem> itens)
        {
            foreach (var item in itens)
            {
                await AtualizarEstoque(item);
            }

            GetCollection<EstoqueFisicoQuantidadeItem>().InsertMany(itens);
        }

        /// <summary>
        /// Single-item counterpart of the overload above: applies the quantity, then inserts the
        /// one row.
        /// </summary>
        private async Task AdicionarEstoqueFisicoQuantidadeItem(EstoqueFisicoQuantidadeItem item)
        {
            await AtualizarEstoque(item);

            GetCollection<EstoqueFisicoQuantidadeItem>().InsertOne(item);
        }

        /// <summary>
        /// Pushes the same item entries into both the destination and the origin records. Movements
        /// with no item entries are skipped entirely.
        /// </summary>
        private void AtualizarItensEstoque(EstoqueFisicoMovimentacaoInternaItem estoqueFisicoMovimentacaoInternaItem)
        {
            if (!estoqueFisicoMovimentacaoInternaItem.ItensEstoque.Any()) return;

            AdicionarNovoItemLista(estoqueFisicoMovimentacaoInternaItem.EstoqueFisicoQuantidadeDestinoReferencia, estoqueFisicoMovimentacaoInternaItem.ItensEstoque);

            AdicionarNovoItemLista(estoqueFisicoMovimentacaoInternaItem.EstoqueFisicoQuantidadeOrigemReferencia, estoqueFisicoMovimentacaoInternaItem.ItensEstoque);

        }

        /// <summary>
        /// Sends one UpdateOne per item. The filter combines the record id with "no element in
        /// Estoque.Itens has this item's Id", so the push happens only when the item is absent. For
        /// example, with items A and B where A is already present, only B is appended and
        /// re-sending the list changes nothing.
        /// </summary>
        private void AdicionarNovoItemLista(ObjectId estoqueFisicoQuantidadeReferencia, IEnumerable<IItemEstoque> itensEstoque)
        {
            var estoqueSpe = Builders<EstoqueFisicoQuantidade>.Filter.Eq(x => x.Id, estoqueFisicoQuantidadeReferencia);

            foreach (IItemEstoque itemEstoque in itensEstoque)
            {
                var itemAdicionar = Builders<EstoqueFisicoQuantidade>.Filter.Not(
                Builders<EstoqueFisicoQuantidade>.Filter.ElemMatch(x => x.Estoque.Itens, x => x.Id == itemEstoque.Id)
                );

                Collection.UpdateOne(Builders<EstoqueFisicoQuantidade>.Filter.And(estoqueSpe, itemAdicionar),
                                       Builders<EstoqueFisicoQuantidade>.Update.Push(x => x.Estoque.Itens, itemEstoque));
            }
        }

        /// <summary>
        /// Counts documents matching the specification's SatisfiedBy expression.
        /// </summary>
        public long Count(ISpecification<EstoqueFisicoQuantidade> specification)
        {
            return this.Collection.Count(specification.SatisfiedBy());
        }

        /// <summary>
        /// Public entry for a single product. It does nothing and returns a no-op unless the
        /// company has a Configuracao with an Industria section and a valid default entry physical
        /// stock. Otherwise the record is created in that default stock.
        /// </summary>
        public Action AdicionarEstoqueFisicoQuantidade(ProdutoEmpresa produtoEmpresa)
        {
            var configuracao = this.GetCollection<Configuracao>().Find(x => x.EmpresaReferencia.Equals(produtoEmpresa.EmpresaReferencia)).FirstOrDefault();

            if (configuracao.IsNull() || configuracao.Industria.IsNull() || !configuracao.Industria.EstoqueFisicoPadraoEntrada.IsValid)
                return () => { };

            return AdicionarEstoqueFisicoQuantidade(produtoEmpresa, configuracao.Industria.EstoqueFisicoPadraoEntrada.ReferenciaObjectId);
        }

        /// <summary>
        /// Finds the product's record in the company's default entry physical stock, or null when
        /// there is none.
        /// </summary>
        private EstoqueFisicoQuantidade RetornarEstoqueFisicoQuantidade(ProdutoEmpresa produtoEmpresa, Configuracao configuracao)
        {
            return Collection.Find(x => 
                                                x.EstoqueFisicoReferencia.Equals(configuracao.Industria.EstoqueFisicoPadraoEntrada.ReferenciaObjectId) &&
                                                x.ProdutoReferencia.Equals(produtoEmpresa.ProdutoServicoReferencia))
                                                .FirstOrDefault();
        }

        /// <summary>
        /// Tries to increment an existing quantity entry first. FindOneAndUpdate returns null when
        /// no document matched, meaning no record with that id or no entry for that
        /// EstoqueReferencia. In that case the quantity is pushed as a new entry, and the push
        /// changes nothing if the record id itself does not exist.
        /// </summary>
        private async Task AtualizarEstoque(EstoqueFisicoQuantidadeItem estoqueFisicoQuantidadeItem)
        {
            var estoqueFisicoQuantidade = await AtualizarEstoqueIncrementandoQuantidade(estoqueFisicoQuantidadeItem);

            if (estoqueFisicoQuantidade.IsNull())
                await AtualizarEstoqueAdicionandoQuantidade(estoqueFisicoQuantidadeItem);
        }

        private async Task<EstoqueFisicoQuantidade> AtualizarEstoqueIncrementandoQuantidade(EstoqueFisicoQuantidadeItem estoqueFisicoQuantidadeItem)
        {
            var filter = Builders<EstoqueFisicoQuantidade>.Filter.Eq(x => x.Id, estoqueFisicoQuantidadeItem.EstoqueFisicoQuantidadeReferencia);
            // Requires a Quantidades element for the same EstoqueReferencia. This also selects
            // which element the positional update targets.
            var updateFilter = Builders<EstoqueFisicoQuantidade>.Filter.ElemMatch(x => x.Estoque.Quantidades, x => x.EstoqueReferencia == estoqueFisicoQuantidadeItem.EstoqueQuantidade.EstoqueReferencia);
            // The driver translates ElementAt(-1) to the positional "$" operator, so only the
            // element matched above is incremented. For example, if Quantidades holds {R1, 5} and
            // the item carries R1 with 3, the result is 8. A negative quantity decrements it.
            var update = Builders<EstoqueFisicoQuantidade>.Update.Inc(x => x.Estoque.Quantidades.ElementAt(-1).Quantidade, estoqueFisicoQuantidadeItem.EstoqueQuantidade.Quantidade);
            // Returning the updated document lets the caller treat null as "nothing matched".
            var options = new FindOneAndUpdateOptions<EstoqueFisicoQuantidade>() { ReturnDocument = ReturnDocument.After };

            return await Collection.FindOneAndUpdateAsync(Builders<EstoqueFisicoQuantidade>.Filter.And(filter, updateFilter), update, options);
        }

        /// <summary>
        /// Sets only the first Quantidades entry, then persists the whole record through the base
        /// Update.
        /// </summary>
        public void SetarEstoqueQuantidade(EstoqueFisicoQuantidade estoqueFisicoQuantidade, decimal quantidade)
        {
            estoqueFisicoQuantidade.Estoque.Quantidades.FirstOrDefault().SetarQuantidade(quantidade);

            Update(estoqueFisicoQuantidade);
        }

        private async Task AtualizarEstoqueAdicionandoQuantidade(EstoqueFisicoQuantidadeItem estoqueFisicoQuantidadeItem)
        {
            var filter = Builders<EstoqueFisicoQuantidade>.Filter.Eq(x => x.Id, estoqueFisicoQuantidadeItem.EstoqueFisicoQuantidadeReferencia);
            // Appends the item's EstoqueQuantidade as a new Quantidades element without checking
            // for an existing entry with the same reference. Callers reach this only after the
            // increment matched nothing.
            var update = Builders<EstoqueFisicoQuantidade>.Update.Push(x => x.Estoque.Quantidades, estoqueFisicoQuantidadeItem.EstoqueQuantidade);

            await this.Collection.FindOneAndUpdateAsync(filter, update);
        }

        /// <summary>
        /// Both default entry and default exit stocks must be valid, even though only one is used.
        /// The entry stock is chosen only when every quantity is an
        /// EstoqueQuantidadeMovimentacaoEntrada, and an empty list also counts as all-entry. A mix
        /// such as one entry and one exit goes to the exit stock.
        /// </summary>
        public void AdicionarEstoqueMovimentacao(EfetivacaoEstoqueMovimentacao efetivacaoEstoqueMovimentacao)
        {
            var configuracao = this.GetCollection<Configuracao>().Find(x => x.EmpresaReferencia.Equals(efetivacaoEstoqueMovimentacao.EmpresaReferencia)).FirstOrDefault();

            if (configuracao.IsNull() || configuracao.Industria.IsNull() || !configuracao.Industria.EstoqueFisicoPadraoEntrada.IsValid || !configuracao.Industria.EstoqueFisicoPadraoSaida.IsValid)
                return;

            CriarEstoqueQuantidadeMovimentacao(efetivacaoEstoqueMovimentacao.Quantidades.All(x => x is EstoqueQuantidadeMovimentacaoEntrada) ? 
                configuracao.Industria.EstoqueFisicoPadraoEntrada.ReferenciaObjectId : configuracao.Industria.EstoqueFisicoPadraoSaida.ReferenciaObjectId, 
                efetivacaoEstoqueMovimentacao);
        }

        /// <summary>
        /// Finds or creates the record for the movement's product in the chosen physical stock. It
        /// then records item entries for item-based movements and applies the derived quantity
        /// items.
        /// </summary>
        private async void CriarEstoqueQuantidadeMovimentacao(ObjectId estoqueFisicoPadrao, EfetivacaoEstoqueMovimentacao efetivacaoEstoqueMovimentacao)
        {
            if (estoqueFisicoPadrao.IsDefaultOrEmpty())
                return;

            var estoqueFisicoQuantidade = Collection.Find(x => x.EstoqueFisicoReferencia.Equals(estoqueFisicoPadrao) && x.ProdutoReferencia.Equals(efetivacaoEstoqueMovimentacao.ProdutoReferencia)).FirstOrDefault();

            if (estoqueFisicoQuantidade.IsNull())
                estoqueFisicoQuantidade = CriarEstoqueFisicoQuantidade(efetivacaoEstoqueMovimentacao.EmpresaReferencia, estoqueFisicoPadrao, efetivacaoEstoqueMovimentacao.ProdutoReferencia);


            // Only EstoqueBaseMovimentacao carries individual item entries. Other movements update
            // quantities alone.
            if (efetivacaoEstoqueMovimentacao.EstoqueMovimentacao.Is<EstoqueBaseMovimentacao>())
            {
                AdicionarNovoItemLista(estoqueFisicoQuantidade.Id, efetivacaoEstoqueMovimentacao.EstoqueMovimentacao.To<EstoqueBaseMovimentacao>().Itens);
            }

            await AdicionarEstoqueFisicoQuantidadeItem(estoqueFisicoQuantidade.ObterEstoqueFisicoQuantidadeItens(efetivacaoEstoqueMovimentacao.Quantidades));

        }

        /// <summary>
        /// Processes the assembly's components one after another in the given physical stock. For
        /// each component it finds or creates the record and picks the component quantity whose
        /// EstoqueReferenciaParent equals the component's EstoqueReferencia. That single quantity
        /// item is then applied.
        /// </summary>
        public async void CriarEstoqueQuantidadeMovimentacao(ObjectId estoqueFisicoReferencia, ComposicaoMontagem composicaoMontagem, EstoqueComposicao estoqueComposicao)
        {
            if (estoqueFisicoReferencia.IsDefaultOrEmpty())
                return;

            foreach (var componenteEmpresa in composicaoMontagem.ComponentesEmpresa)
            {
                var estoqueFisicoQuantidade = this.Collection.Find(x => x.EstoqueFisicoReferencia.Equals(estoqueFisicoReferencia) && x.ProdutoReferencia.Equals(componenteEmpresa.ProdutoEmpresa.ProdutoServicoReferencia)).FirstOrDefault();

                if (estoqueFisicoQuantidade.IsNull())
                    estoqueFisicoQuantidade = CriarEstoqueFisicoQuantidade(composicaoMontagem.ComposicaoEmpresa.EmpresaReferencia, estoqueFisicoReferencia, componenteEmpresa.ProdutoEmpresa.Produto.Id);

                var comp = estoqueComposicao.QuantidadesComponentes.FirstOrDefault(x => x.EstoqueReferenciaParent.Equals(componenteEmpresa.ProdutoEmpresa.EstoqueReferencia));

                await AdicionarEstoqueFisicoQuantidadeItem(estoqueFisicoQuantidade.ObterEstoqueFisicoQuantidadeItem(comp));
            }
        }

        /// <summary>
        /// Same find-or-create-then-apply sequence as stock movements, but targeting the company's
        /// default production physical stock. It does nothing when the configuration, its Industria
        /// section or that default is missing or invalid.
        /// </summary>
        public async void AdicionarEstoqueProducao(IItemEstoqueFisicoOrdemProducao itemEstoqueOrdemProducao, ObjectId empresaReferencia)
        {
            var configuracao = this.GetCollection<Configuracao>().Find(x => x.EmpresaReferencia.Equals(empresaReferencia)).FirstOrDefault();

            if (configuracao.IsNull() || configuracao.Industria.IsNull() || !configuracao.Industria.EstoqueFisicoPadraoProducao.IsValid)
                return;

            var estoqueFisicoReferencia = configuracao.Industria.EstoqueFisicoPadraoProducao.ReferenciaObjectId;

            var estoqueFisicoQuantidade = this.Collection.Find(x => x.EstoqueFisicoReferencia.Equals(estoqueFisicoReferencia) &&
                                                              x.ProdutoReferencia.Equals(itemEstoqueOrdemProducao.ProdutoReferencia)).FirstOrDefault();

            if (estoqueFisicoQuantidade.IsNull())
                estoqueFisicoQuantidade = CriarEstoqueFisicoQuantidade(empresaReferencia, estoqueFisicoReferencia, itemEstoqueOrdemProducao.ProdutoReferencia);


            if (itemEstoqueOrdemProducao.Estoque.Is<EstoqueBaseMovimentacao>())
            {
                AdicionarNovoItemLista(estoqueFisicoQuantidade.Id, itemEstoqueOrdemProducao.Estoque.To<EstoqueBaseMovimentacao>().Itens);
            }

            // The quantities applied are those the production item reports through
            // ObterQuantidadesEfetivar.
            await AdicionarEstoqueFisicoQuantidadeItem(estoqueFisicoQuantidade.ObterEstoqueFisicoQuantidadeItens(itemEstoqueOrdemProducao.ObterQuantidadesEfetivar()));

        }
    }
}
