/*
 * Converts a Movimentacao, its items and its payments into Scanntech builder objects. Morfar fills
 * the header through fluent With-style calls and adds the non-cancelled items and the payment
 * entries. It logs any exception through ScanntechLog and returns null. Payments, change and PDV
 * number are read only when the movement is an IMovimentacaoPagamento; otherwise there are no
 * payments, the change is 0 and the PDV number is 0. One ItemPagamento can expand into several
 * payment entries, one per card or wallet transaction.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech;
using MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech.Classes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.ScanntechProjection
{
    public static class MovimentacaoProjection
    {
        public static MovimentacaoScanntech Morfar(this Movimentacao movimentacao, string idEmpresaScanntech, string idLocal, bool canceladas, IspbService ispbService)
        {
            try
            {
                // The channel code is 3 for a mobile-origin movement and 1 otherwise, but the
                // channel description is the same in both cases. A null Pessoa makes CpfCnpj
                // throw, and the catch below turns that into a null result. The discount uses the
                // proportional typed discount total.
                return MovimentacaoScanntech.Criar()
                    .ComSituacaoCancelada(canceladas)
                    .ComDataEmissao(movimentacao.DataHoraEmissao)
                    .ComNumero(movimentacao.Numero)
                    .ComDesconto(movimentacao.TotalDescontoAplicadoProporcionalDigitado)
                    .ComAcrescimo(movimentacao.TotalOutrasDespesasAplicado)
                    .ComCodigoMoeda("986")
                    .ComCotacao(1M)
                    .ComTotal(movimentacao.Total)
                    .ComPessoaDocumento(movimentacao.Pessoa.CpfCnpj)
                    .ComReferencia(movimentacao.Id.ToString())
                    .ComCodigoCanalVenda(movimentacao.OrigemMobile ? 3 : 1)
                    .ComDescricaoCanalVenda("VENDA NA LOJA")
                    .AdicionarItens(movimentacao.Itens.Where(x => !x.Cancelado).MorfarCollection())
                    .AdicionarItensPagamento(movimentacao.To<IMovimentacaoPagamento>()?.Pagamentos.MorfarCollection(ispbService), movimentacao.To<IMovimentacaoPagamento>()?.ObterValorTroco() ?? 0)
                    .ComIdEmpresaScanntech(idEmpresaScanntech)
                    .ComIdLocal(idLocal)
                    .ComNumeroPdv(movimentacao.To<IMovimentacaoPagamento>()?.NumeroPdvScanntech ?? 0);
            }
            catch (Exception ex)
            {
                // The true flag is passed on to the log exactly as in the other projections; the
                // movement is then dropped by returning null.
                ScanntechLog.CriarLog($"Movimentacao: {movimentacao.Id}: {ex.Message}", true);
                return null;
            }
        }

        /// <summary>
        /// The input goes through ToListEmptyWhenNull before the Select. The Select is lazy, so
        /// each item is converted only when the builder enumerates the result.
        /// </summary>
        public static IEnumerable<ItemMovimentacaoScanntech> MorfarCollection(this IEnumerable<IItem> itens)
        {
            return itens.ToListEmptyWhenNull().Select(Morfar);
        }

        /// <summary>
        /// The barcode is the ProdutoHistorico's CodigoBarras passed through CopiarTexto(14) when
        /// it is non-empty. A product that is not a ProdutoHistorico, or that has no barcode,
        /// compares as null, not as false, and so falls back to CodigoInterno, which is then sent
        /// in both code fields.
        /// </summary>
        public static ItemMovimentacaoScanntech Morfar(this IItem item)
        {
            return ItemMovimentacaoScanntech.Criar()
                .ComCodigoInterno(item.ProdutoServico.CodigoInterno)
                .ComCodigoBarras(item.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras.IsNullOrEmpty() == false ? item.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras.CopiarTexto(14) : item.ProdutoServico.CodigoInterno)
                .ComDescricao(item.ProdutoServico.Descricao)
                .ComQuantidade(item.Quantidade)
                .ComValorUnitario(item.PrecoUnitario)
                .ComTotal(item.Total)
                .ComDesconto(item.TotalDesconto)
                .ComAcrescimo(item.TotalOutrasDespesas);
        }

        /// <summary>
        /// SelectMany flattens the results because each payment maps to zero or more entries; a
        /// card payment with no transactions adds nothing.
        /// </summary>
        public static IEnumerable<ItemPagamentoMovimentacaoScanntech> MorfarCollection(this IEnumerable<ItemPagamento> itens, IspbService ispbService)
        {
            return itens.ToListEmptyWhenNull().SelectMany(x => x.Morfar(ispbService));
        }

        /// <summary>
        /// The type checks run in order and the first match wins. Any payment type not listed
        /// reaches the final branch with code 9 and its ValorDigitado.
        /// </summary>
        public static IEnumerable<ItemPagamentoMovimentacaoScanntech> Morfar(this ItemPagamento itemPagamento, IspbService ispbService)
        {
            var resultado = new List<ItemPagamentoMovimentacaoScanntech>();

            // Chip/TEF card payments yield one entry per transaction, with code 13 for debit and
            // 10 otherwise. These entries also carry the first six card digits as BIN, the last
            // four digits and the authorization code.
            if (itemPagamento.Is<ItemPagamentoCartao>())
            {
                itemPagamento.ToDo<ItemPagamentoCartao>(cartao =>
                {
                    foreach (var infoTransacao in cartao.InformacoesTransacao)
                    {
                        resultado.Add(ItemPagamentoMovimentacaoScanntech.Criar()
                            .ComCodigoTipoPagamento(infoTransacao.Debito ? 13 : 10)
                            .ComCodigoMoeda("986")
                            .ComValor(infoTransacao.Valor)
                            .ComCotacao(1M)
                            .ComBin(infoTransacao.NumeroCartao.CopiarTexto(0, 6, true))
                            .ComUltimosDigitosCartaoCreditoDebito(infoTransacao.NumeroCartao.CopiarTexto(Sentido.Sufixo, 4))
                            .ComNumeroAutorizacao(infoTransacao.CodigoAutorizacaoTransacao.ToStringOrEmpty().ToStringEmptyWhenNull()));
                    };
                });
            }
            else if (itemPagamento.Is<ItemPagamentoCartaoPos>())
            {
                // POS card payments use the same debit/credit codes but send no card digits or
                // authorization code.
                itemPagamento.ToDo<ItemPagamentoCartaoPos>(cartao =>
                {
                    foreach (var infoTransacao in cartao.InformacoesTransacao)
                    {
                        resultado.Add(ItemPagamentoMovimentacaoScanntech.Criar()
                            .ComCodigoTipoPagamento(infoTransacao.Debito ? 13 : 10)
                            .ComCodigoMoeda("986")
                            .ComValor(infoTransacao.Valor)
                            .ComCotacao(1M));
                    };
                });
            }
            else if (itemPagamento.Is<ItemPagamentoTerminalPos>())
            {
                // Terminal POS payments read PagamentosTransacoes instead of InformacoesTransacao,
                // with the same codes and no card data.
                itemPagamento.ToDo<ItemPagamentoTerminalPos>(cartao =>
                {
                    foreach (var infoTransacao in cartao.PagamentosTransacoes)
                    {
                        resultado.Add(ItemPagamentoMovimentacaoScanntech.Criar()
                            .ComCodigoTipoPagamento(infoTransacao.Debito ? 13 : 10)
                            .ComCodigoMoeda("986")
                            .ComValor(infoTransacao.Valor)
                            .ComCotacao(1M));
                    };
                });
            }
            else if (itemPagamento.Is<ItemPagamentoCheque>())
            {
                // A cheque gives one entry for the whole typed value, whatever its internal
                // details.
                resultado.Add(ItemPagamentoMovimentacaoScanntech.Criar()
                    .ComCodigoTipoPagamento(11)
                    .ComCodigoMoeda("986")
                    .ComValor(itemPagamento.ValorDigitado)
                    .ComCotacao(1M));
            }
            else if (itemPagamento.Is<ItemPagamentoVale>() || itemPagamento.Is<ItemPagamentoValePresente>() || itemPagamento.Is<ItemPagamentoValeTroca>())
            {
                // All three voucher kinds share code 12 and send their typed value as a single
                // entry.
                resultado.Add(ItemPagamentoMovimentacaoScanntech.Criar()
                    .ComCodigoTipoPagamento(12)
                    .ComCodigoMoeda("986")
                    .ComValor(itemPagamento.ValorDigitado)
                    .ComCotacao(1M));
            }
            else if (itemPagamento.Is<ItemPagamentoCarteiraDigital>())
            {
                // Wallet transactions use code 14 and QR provider 1. When the ISPB lookup returns
                // no short name, the ISPB code is sent as null, and the bank description gets the
                // same empty result.
                itemPagamento.ToDo<ItemPagamentoCarteiraDigital>(cartao =>
                {
                    foreach (var infoTransacao in cartao.InformacoesTransacao)
                    {
                        var ispb = ispbService.ObterNomeReduzido(infoTransacao.PspPagador);
                        resultado.Add(ItemPagamentoMovimentacaoScanntech.Criar()
                            .ComCodigoTipoPagamento(14)
                            .ComCodigoProvedorQr(1)
                            .ComCodigoIspb(ispb.IsNullOrEmpty() ? null : infoTransacao.PspPagador)
                            .ComDescricaoBanco(ispb)
                            .ComCodigoMoeda("986")
                            .ComValor(infoTransacao.Valor)
                            .ComCotacao(1M)
                            .ComNumeroAutorizacao(infoTransacao.CodigoAutorizacaoTransacao.ToStringOrEmpty().ToStringEmptyWhenNull()));
                    };
                });
            }
            else
            {
                // Any payment type not matched above is reported with code 9.
                resultado.Add(ItemPagamentoMovimentacaoScanntech.Criar()
                    .ComCodigoTipoPagamento(9)
                    .ComCodigoMoeda("986")
                    .ComValor(itemPagamento.ValorDigitado)
                    .ComCotacao(1M));
            }

            // The list may be empty, for example for a card payment without transactions.
            return resultado;
        }
    }
}
