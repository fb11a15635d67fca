/*
 * Bulk writes on company-scoped product/service records in MongoDB. Most methods set one field on
 * every document whose Id is in the given list, using a single UpdateMany. The sale-price index
 * method instead loads each record and its price, computes a new sale price, and saves both. Some
 * updates go through the ProdutoEmpresa-typed collection from GetCollection rather than
 * Collection. A private helper reads one page of a head-office company's records and builds
 * replicas in parallel.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;
using Produtos = MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryWrite : RepositoryPafBaseWrite<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryWrite
    {
        public void AtualizarTributacaoIbsCbs(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId tributacaoIbsCbsReferencia)
        {
            // Ids missing from the collection are skipped, and an empty list changes nothing.
            Collection.UpdateMany(
                Builders<ProdutoServicoEmpresa>.Filter.In(x => x.Id, produtosServicosEmpresaReferencia),
                Builders<ProdutoServicoEmpresa>.Update.Set(x => x.TributacaoIbsCbsReferencia, tributacaoIbsCbsReferencia));
        }

        public void AtualizarTributacaoIs(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId tributacaoIsReferencia)
        {
            // The IS taxation reference is written through the ProdutoEmpresa collection, not the
            // base Collection used for IBS/CBS.
            GetCollection<Produtos.ProdutoEmpresa>().UpdateMany(
                 Builders<Produtos.ProdutoEmpresa>.Filter.In(x => x.Id, produtosServicosEmpresaReferencia),
                 Builders<Produtos.ProdutoEmpresa>.Update.Set(x => x.TributacaoIsReferencia, tributacaoIsReferencia));
        }

        public void AtualizarIndiceCalculoPrecoVenda(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId indiceCalculoPrecoVenda, string nomeUsuario)
        {
            IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, produtosServicosEmpresaReferencia);
            // The index document is read once and shared by every record in the loop, so its base
            // value is set again for each record before Valor is read.
            AlteracaoPreco indicePreco = GetCollection<AlteracaoPreco>().FindSync(Builders<AlteracaoPreco>.Filter.Eq(x => x.Id, indiceCalculoPrecoVenda)).FirstOrDefault();
            foreach (var produtoServicoEmpresa in produtosServicosEmpresa)
            {
                produtoServicoEmpresa.CalculoPrecoVendaReferencia = indiceCalculoPrecoVenda;
                // One price query runs per record, using that record's PrecoReferencia.
                Preco preco = GetCollection<Preco>().FindSync(Builders<Preco>.Filter.Eq(x => x.Id, produtoServicoEmpresa.PrecoReferencia)).FirstOrDefault();
                // A price with no cost gives the index a base value of zero.
                indicePreco.SetarValorBase(preco.Custo?.Valor ?? decimal.Zero);
                // If the index reports a value of zero, 0.01 is used, so the stored sale price is
                // never zero.
                var valor = indicePreco.Valor.Equals(decimal.Zero) ? 0.01M : indicePreco.Valor;

                // The new price keeps the old price's Id and cost and changes only the sale price,
                // so the Update below overwrites the existing price document.
                var precoNovo = FluentFactory<PrecoFactory>.Init()
                    .SetarPrecoVenda(FluentFactory<PrecoBaseFactory>.Init().SetarValor(valor).Criar<Venda>())
                    .SetarPrecoCusto(preco.Custo)
                    .SetarId(preco.Id)
                    .SetarNomeUsuario(nomeUsuario)
                    .Criar();
                // The price is saved before the product record, with one write for each.
                _precoRepositoryWrite.Update(precoNovo);
                base.Update(produtoServicoEmpresa);
            }
        }

        public void AtualizarPercentualComissao(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, decimal percentualComissao)
        {
            Collection.UpdateMany(
                Builders<ProdutoServicoEmpresa>.Filter.In(x => x.Id, produtosServicosEmpresaReferencia),
                Builders<ProdutoServicoEmpresa>.Update.Set(x => x.PercentualComissao, percentualComissao));
        }

        public void AtualizarLocalizacao(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId localizacaoReferencia)
        {
            // Every Localizacao is loaded, and the one whose Id matches is embedded as a whole
            // object. If no Id matches, FirstOrDefault returns null and null is written.
            var localizacao = GetCollection<Localizacao>().Find(Builders<Localizacao>.Filter.Empty).ToList();

            GetCollection<Produtos.ProdutoEmpresa>().UpdateMany(
                 Builders<Produtos.ProdutoEmpresa>.Filter.In(x => x.Id, produtosServicosEmpresaReferencia),
                 Builders<Produtos.ProdutoEmpresa>.Update.Set(x => x.Localizacao, localizacao.FirstOrDefault(y => y.Id.Equals(localizacaoReferencia))));
        }

        public void AtualizarIndiceCalculoPrecoCusto(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId indiceCalculoPrecoCusto, string nomeUsuario)
        {
            // Unlike the sale-price method, this only sets the reference and computes no price.
            Collection.UpdateMany(
               Builders<ProdutoServicoEmpresa>.Filter.In(x => x.Id, produtosServicosEmpresaReferencia),
               Builders<ProdutoServicoEmpresa>.Update.Set(x => x.CalculoPrecoCustoReferencia, indiceCalculoPrecoCusto));
        }

        private IEnumerable<ProdutoServicoEmpresa> Replicar(EmitenteTributacao emitenteTributacao, short pagina, int registros, ObjectId matrizId, IEnumerable<ObjectId> referencias)
        {
            // The head-office company filter and the reference filter are combined, then pagina
            // and registros select one page.
            var produtosServicosEmpresaParaRelicar = _produtoServicoEmpresaRepositoryRead.ObterProdutosServicosEmpresaReplicar(
                ProdutoServicoEmpresaSpecifications.PorProdutosServicosReferencia(EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(matrizId), referencias),
                pagina, registros);

            // A ConcurrentQueue is used because Parallel.ForEach enqueues from several threads, so
            // the replicas' order may differ from the input's.
            var replicas = new ConcurrentQueue<ProdutoServicoEmpresa>();

            Parallel.ForEach(produtosServicosEmpresaParaRelicar, produtoServicoEmpresa =>
            {
                replicas.Enqueue(produtoServicoEmpresa.Replicar(emitenteTributacao));
            });

            return replicas;
        }
    }
}
