/*
 * Assembles composed products when a fiscal document is finalized. Handle keeps only the event's
 * outgoing product items that are not flagged to skip. It then calls MontarComposicao once per
 * item, passing the document's company reference. For each item, a composition stock is derived
 * from the product's assembly composition and written to stock. When the company configuration
 * names a default physical stock for composition, a quantity movement is also recorded there.
 * Errors in per-item processing are logged instead of rethrown.
 */
using System;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class ComposicaoHandler : MelriRa.Domain.Core.Events.IDomainEventHandler<EfetivouDocumentoFiscalEvent>
    {
        /// <summary>
        /// These repositories are injected through the constructor and are used only by
        /// MontarComposicao.
        /// </summary>
        private readonly IEstoqueRepositoryWrite _estoqueRepositoryWrite;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly Aggregates.IndustriasAgg.EstoquesFisico.IEstoqueFisicoQuantidadeRepositoryWrite _estoqueFisicoQuantidadeRepositoryWrite;


        public ComposicaoHandler(
            IEstoqueRepositoryWrite estoqueRepositoryWrite, 
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, 
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            Aggregates.IndustriasAgg.EstoquesFisico.IEstoqueFisicoQuantidadeRepositoryWrite estoqueFisicoQuantidadeRepositoryWrite)
        {
            _estoqueRepositoryWrite = estoqueRepositoryWrite;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _estoqueFisicoQuantidadeRepositoryWrite = estoqueFisicoQuantidadeRepositoryWrite;
        }

        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            // A concluded document issued in contingency stops here, so none of its items are
            // assembled; if the conversion yields null, processing continues.
            if (HelperObject.Is<Concluido>(domainEvent.Entity.Situacao))
            {
                var documentoFiscal = HelperObject.To<DocumentoFiscal>(domainEvent.Entity);
                if (documentoFiscal != null && documentoFiscal.EmitidaEmContingencia)
                {
                    return;
                }
            }

            // An item is kept only if it implements both item interfaces, has NaoEfetivar false,
            // and has a product type of Produto rather than a service.
            var itensSaidaProduto =
                domainEvent.Entity.Itens.OfType<IItemDocumentoFiscalProduto>()
                 .Where(x => !x.NaoEfetivar && x.Produto.Tipo == TipoProdutoServico.Produto && x is IItemSaidaProduto);

            foreach (var item in itensSaidaProduto)
            {
                // MontarComposicao returns void, so the loop moves to the next item without
                // waiting for the previous item's awaited stock update.
                MontarComposicao(domainEvent.Entity.EmpresaReferencia, item as IItemSaidaProduto);
            }
        }

        private async void MontarComposicao(ObjectId idEmpresa, IItemSaidaProduto itemDocumentoFiscalSaidaProduto)
        {
            try
            {
                // A quantity to assemble of zero or less means there is nothing to build, so the
                // item produces no stock change.
                if (itemDocumentoFiscalSaidaProduto.EstoqueMovimentacao.QuantidadeParaMontarComposicao <= System.Decimal.Zero)
                {
                    return;
                }

                // The item's removed components are passed so that the composition lookup can
                // leave them out.
                var composicaoMontagem = _produtoServicoEmpresaRepositoryRead.ObterComposicaoMontagem(
                    itemDocumentoFiscalSaidaProduto.ProdutoServicoEmpresaReferencia.ToString(),
                    itemDocumentoFiscalSaidaProduto.ComponentesRemovidos);
                var estoqueComposicao = composicaoMontagem.ObterEstoqueComposicao(itemDocumentoFiscalSaidaProduto);
                // With no computed stock there is no stock write and no physical-stock movement.
                if (HelperObject.IsNull(estoqueComposicao))
                {
                    return;
                }

                await _estoqueRepositoryWrite.Update(estoqueComposicao);

                // The configuration is read only after the stock update completes; an unset
                // default composition stock reference skips the physical-stock movement.
                var configuracao = (Configuracao)_configuracaoRepositoryRead.Get(idEmpresa.ToString());
                if (!MelriRa.Domain.Core.HelperObjectId.IsDefaultOrEmpty(configuracao.Industria.EstoqueFisicoPadraoComposicao.ReferenciaObjectId))
                {
                    _estoqueFisicoQuantidadeRepositoryWrite.CriarEstoqueQuantidadeMovimentacao(
                        configuracao.Industria.EstoqueFisicoPadraoComposicao.ReferenciaObjectId,
                        composicaoMontagem,
                        estoqueComposicao);
                }
            }
            catch (System.Exception ex)
            {
                // The trace-source log factory is set before each logged failure, and only the
                // exception message is written, without its stack trace.
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                var log = LoggerFactory.CreateLog();
                log.LogError("ComposicaoHandler -> Falha ao processar composição: " + ex.Message);
            }
        }
    }
}
