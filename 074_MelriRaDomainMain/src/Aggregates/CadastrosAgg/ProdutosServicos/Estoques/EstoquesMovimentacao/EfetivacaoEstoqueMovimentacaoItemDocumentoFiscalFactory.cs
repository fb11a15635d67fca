/*
 * Builds the stock-posting object for one fiscal document item and decides how its quantities are
 * split and typed. Callers set the item and the movement through the chainable setters, then call
 * Criar, which reads both fields without checking them. A kit is broken into one quantity per
 * component when the movement is inbound, or when it is a NotaFiscal whose nature is a composition
 * adjustment or reversal. Every other case maps each of the item's own quantities to an inbound or
 * outbound quantity. The fields persist between calls, so reusing an instance for another item
 * needs both setters called again.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao
{
    public class EfetivacaoEstoqueMovimentacaoItemDocumentoFiscalFactory
    {
        private IItemDocumentoFiscalProduto _itemDocumentoFiscalProduto;
        private Movimentacao _movimentacao;

        public virtual EfetivacaoEstoqueMovimentacaoItemDocumentoFiscalFactory SetarItem(IItemDocumentoFiscalProduto itemDocumentoFiscalProduto)
        {
            _itemDocumentoFiscalProduto = itemDocumentoFiscalProduto;

            return this;
        }

        public virtual EfetivacaoEstoqueMovimentacaoItemDocumentoFiscalFactory SetarMovimentacao(Movimentacao movimentacao)
        {
            _movimentacao = movimentacao;

            return this;
        }

        public virtual EfetivacaoEstoqueMovimentacao Criar()
        {
            //se for kit
            if (_itemDocumentoFiscalProduto.Produto.Tipo == TipoProdutoServico.Kit)
            {
                // The inbound test runs first, so a movement that is both inbound and a NotaFiscal
                // takes this branch.
                if (_movimentacao is IMovimentacaoEntrada)
                {
                    var quantidadesDecomposicao = new List<EstoqueQuantidadeDecomposicao>();

                    foreach (var componente in _itemDocumentoFiscalProduto.Produto.To<DecomposicaoHistorico>().Componentes)
                    {
                        // Each component gets the item's first quantity scaled by its Percentual.
                        // With a first quantity of 10 and a decimal Percentual of 25, that is 10 ×
                        // 0.25 = 2.5. The component's stock reference fills both stock arguments.
                        var quantidadeDecomposicao = new EstoqueQuantidadeDecomposicao(
                            new EstoqueQuantidade(
                                _itemDocumentoFiscalProduto.EstoqueMovimentacao.Quantidades.FirstOrDefault().Quantidade * (componente.Percentual / 100),
                                componente.EstoqueReferencia,
                                componente.EstoqueReferencia
                            ),
                            _itemDocumentoFiscalProduto,
                            _movimentacao,
                            componente.Percentual
                        );

                        quantidadesDecomposicao.Add(quantidadeDecomposicao);
                    }

                    return new EfetivacaoEstoqueMovimentacao(_itemDocumentoFiscalProduto, quantidadesDecomposicao);
                }

                if (_movimentacao is NotaFiscal)
                {
                    var tipoBaseNaturezaOperacao = ((NotaFiscal)_movimentacao).NaturezaOperacao.TipoBaseNaturezaOperacao;

                    // Only these two natures decompose the kit. Any other NotaFiscal nature falls
                    // through to the per-quantity mapping below.
                    if (tipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.AjusteComposicao || tipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.EstornoComposicao)
                    {
                        var quantidadesDevolucao = new List<EstoqueQuantidadeDecomposicaoDevolucao>();

                        foreach (var componente in _itemDocumentoFiscalProduto.Produto.To<DecomposicaoHistorico>().Componentes)
                        {
                            // Components without a stock reference are skipped here, while the
                            // inbound branch keeps them.
                            if (HelperObjectId.IsDefaultOrEmpty(componente.EstoqueReferencia)) continue;

                            var quantidade = new EstoqueQuantidadeDecomposicaoDevolucao(
                                new EstoqueQuantidade(
                                    _itemDocumentoFiscalProduto.EstoqueMovimentacao.Quantidades.FirstOrDefault().Quantidade * (componente.Percentual / 100),
                                    componente.EstoqueReferencia,
                                    componente.EstoqueReferencia
                                ),
                                _itemDocumentoFiscalProduto,
                                _movimentacao,
                                componente.Percentual
                            );

                            quantidadesDevolucao.Add(quantidade);
                        }

                        return new EfetivacaoEstoqueMovimentacao(_itemDocumentoFiscalProduto, quantidadesDevolucao);
                    }
                }
            }

            // This path is reached by non-kit items and by kits whose movement matched neither
            // branch above. It produces one quantity movement per item quantity, in the same
            // order.
            var quantidades = _itemDocumentoFiscalProduto.EstoqueMovimentacao.Quantidades
                .Select(a => CriarEstoqueMovimentacao(a))
                .ToListEmptyWhenNull();

            return new EfetivacaoEstoqueMovimentacao(_itemDocumentoFiscalProduto, quantidades);
        }

        private EstoqueQuantidadeMovimentacao CriarEstoqueMovimentacao(EstoqueQuantidade estoqueQuantidade)
        {
            // Any movement that is not IMovimentacaoEntrada, including null, is treated as
            // outbound.
            if (_movimentacao is IMovimentacaoEntrada)
                return new EstoqueQuantidadeMovimentacaoEntrada(estoqueQuantidade, _itemDocumentoFiscalProduto, _movimentacao);
            else
                return new EstoqueQuantidadeMovimentacaoSaida(estoqueQuantidade, _itemDocumentoFiscalProduto, _movimentacao);
        }
    }
}
