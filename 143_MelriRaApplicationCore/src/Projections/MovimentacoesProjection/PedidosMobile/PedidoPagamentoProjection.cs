/*
 * Converts the mobile payment DTOs of an order into domain payment objects, one group per payment
 * kind. MorfarCollection checks the flags on each item and sends the matching items to a private
 * builder for that kind. Cash items each become a separate object. POS card, digital wallet,
 * deferred and plain card items are each combined into one aggregate object per kind. The prazo
 * builder also needs the account list, to resolve account references, and the configuration, to
 * read the interest rate.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosMobile
{
    public static class PedidoPagamentoProjection
    {
        /// <summary>
        /// An empty input gives an empty sequence. Otherwise results come out in a fixed order:
        /// cash first, then POS card, digital wallet, prazo, and plain card last.
        /// </summary>
        public static IEnumerable<IPedidoPagamentoMobile> MorfarCollection(this IEnumerable<ItemPagamentoMobileDto> pagamentos, IEnumerable<Conta> contas, Configuracao configuracao)
        {
            var pagamentoList = pagamentos.ToListEmptyWhenNull();

            if (pagamentoList.Any() == false)
            {
                return Enumerable.Empty<IPedidoPagamentoMobile>();
            }

            var pagamentoMobileList = new List<IPedidoPagamentoMobile>();

            // Each cash item is added as its own object rather than being grouped. For example,
            // two cash items of 20 and 30 give two entries.
            if (pagamentoList.Any(x => x.IsDinheiro))
            {
                pagamentoMobileList.AddRange(CriarItensPagamentoDinheiro(pagamentoList));
            }

            // The flag check only skips the builder. The Any test on the built list keeps an empty
            // POS aggregate out of the result.
            if (pagamentoList.Any(x => x.IsCartaoPos))
            {
                var pagamentosCartaoPos = CriarItensPagamentoCartaoPos(pagamentoList);

                if (pagamentosCartaoPos.Any())
                {
                    pagamentoMobileList.Add(PedidoPagamentoCartaoPos.Criar().ComTransacoesCartao(pagamentosCartaoPos));
                }
            }

            if (pagamentoList.Any(x => x.IsCarteiraDigital))
            {
                var pagamentosCarteiraDigital = CriarItensPagamentoCarteiraDigital(pagamentoList);

                if (pagamentosCarteiraDigital.Any())
                {
                    pagamentoMobileList.Add(PedidoPagamentoCarteiraDigital.Criar().ComTransacoesCarteiraDigital(pagamentosCarteiraDigital));
                }
            }

            // Every IsPrazo item goes into a single PedidoPagamentoPrazo, so several deferred
            // items still add only one entry.
            if (pagamentoList.Any(item => item.IsPrazo))
            {
                pagamentoMobileList.Add(CriarItemPagamentoPrazo(pagamentoList, contas, configuracao));
            }

            // Plain card is the catch-all, so it has no flag check before it. Its builder takes
            // every item that none of the other four flags claimed, and the Any test below drops
            // the aggregate when nothing is left.
            var pagamentosCartao = CriarItensPagamentoCartao(pagamentoList);

            if (pagamentosCartao.Any())
            {
                pagamentoMobileList.Add(PedidoPagamentoCartao.Criar().ComTransacoesCartao(pagamentosCartao));
            }

            return pagamentoMobileList;
        }

        /// <summary>
        /// Builds one deferred payment whose parcels keep the order of Ordem. The totals are sums
        /// over the same items. For example, parcels of 100 and 50 with typed values of 100 and 60
        /// give Valor 150 and ValorDigitado 160.
        /// </summary>
        private static PedidoPagamentoPrazo CriarItemPagamentoPrazo(IEnumerable<ItemPagamentoMobileDto> pedidoPagamentoMobileDtos, IEnumerable<Conta> contas, Configuracao configuracao)
        {
            var pagamentosPrazos = pedidoPagamentoMobileDtos.Where(item => item.IsPrazo).OrderBy(item => item.Ordem).ToListEmptyWhenNull();

            // The account is found by comparing the string form of each Conta.Id with
            // ContaReferencia. If nothing matches, FirstOrDefault gives the default value. Every
            // parcel gets the same interest rate from the financial configuration.
            var parcelasPrazo = pagamentosPrazos.Select(item => ParcelaPrazo.Criar()
                .ComValor(item.Valor)
                .ComConta(contas.FirstOrDefault(conta => conta.Id.ToStringEmptyWhenDefault().Equals(item.ContaReferencia)))
                .ComOrdem(item.Ordem)
                .ComVencimento(item.Vencimento.TryToDateTime())
                .ComTaxaJuro(configuracao.Financeiro.PercentualJuro.Valor)
                .ComGerarBoleto(item.GerarBoleto))
                .ToListEmptyWhenNull();

            return PedidoPagamentoPrazo.Criar()
                        .ComValor(pagamentosPrazos.Sum(item => item.Valor))
                        .ComValorDigitado(pagamentosPrazos.Sum(item => item.ValorDigitado))
                        .ComParcelasPrazo(parcelasPrazo);
        }

        /// <summary>
        /// The filter is the negation of all four specific flags, so these rules must stay in step
        /// with the flags tested in MorfarCollection. Card fields such as NSU, network,
        /// installments and the voucher flags are copied, but Taxa is not.
        /// </summary>
        private static IEnumerable<PedidoTransacaoCartao> CriarItensPagamentoCartao(IEnumerable<ItemPagamentoMobileDto> pedidoPagamentoMobileDtos)
        {
            return pedidoPagamentoMobileDtos
                .Where(pagamentoMobileDto =>
                !pagamentoMobileDto.IsDinheiro &&
                !pagamentoMobileDto.IsCartaoPos &&
                !pagamentoMobileDto.IsCarteiraDigital &&
                !pagamentoMobileDto.IsPrazo)
                .ToListEmptyWhenNull()
                .Select(cartao =>
                PedidoTransacaoCartao.Criar()
                .ComValor(cartao.Valor)
                .ComNsu(cartao.Nsu)
                .ComRede(cartao.Rede)
                .ComDebito(cartao.Debito)
                .ComCodigoAutorizacaoTransacao(cartao.CodigoAutorizacaoTransacao)
                .ComNumeroCartao(cartao.NumeroCartao)
                .ComNomeCliente(cartao.NomeCliente)
                .ComQtdParcelas(cartao.QtdParcelas)
                .ComAdministradoraCartaoReferencia(cartao.AdministradoraCartaoReferencia)
                .ComIsValeAlimentacao(cartao.IsValeAlimentacao)
                .ComIsValeRefeicao(cartao.IsValeRefeicao))
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Each wallet item becomes one transaction, and its Taxa is converted through Morfar.
        /// MorfarCollection wraps these transactions in a single PedidoPagamentoCarteiraDigital.
        /// </summary>
        private static IEnumerable<PedidoTransacaoCarteiraDigital> CriarItensPagamentoCarteiraDigital(IEnumerable<ItemPagamentoMobileDto> pedidoPagamentoMobileDtos)
        {
            return pedidoPagamentoMobileDtos
                .Where(x => x.IsCarteiraDigital)
                .Select(carteiraDigital => PedidoTransacaoCarteiraDigital.Criar()
                                                                            .ComDebito(carteiraDigital.Debito)
                                                                            .ComRede(carteiraDigital.Rede)
                                                                            .ComNsu(carteiraDigital.Nsu)
                                                                            .ComValor(carteiraDigital.Valor)
                                                                            .ComTaxa(carteiraDigital.Taxa.Morfar())
                                                                            .ComCodigoAutorizacaoTransacao(carteiraDigital.CodigoAutorizacaoTransacao)
                                                                            .ComAdministradoraCartaoReferencia(carteiraDigital.AdministradoraCartaoReferencia))
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// POS transactions carry Taxa, converted through Morfar, but no NSU, card number or
        /// installment count, unlike the plain card mapping.
        /// </summary>
        private static IEnumerable<PedidoTransacaoCartaoPos> CriarItensPagamentoCartaoPos(IEnumerable<ItemPagamentoMobileDto> pedidoPagamentoMobileDtos)
        {
            return pedidoPagamentoMobileDtos
                .Where(x => x.IsCartaoPos)
                .Select(cartao => PedidoTransacaoCartaoPos.Criar()
                                                        .ComValor(cartao.Valor)
                                                        .ComDebito(cartao.Debito)
                                                        .ComCodigoAutorizacaoTransacao(cartao.CodigoAutorizacaoTransacao)
                                                        .ComRede(cartao.Rede)
                                                        .ComTaxa(cartao.Taxa.Morfar())
                                                        .ComAdministradoraCartaoReferencia(cartao.AdministradoraCartaoReferencia))
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Keeps both Valor and ValorDigitado for each cash item, so the amount typed on the device
        /// is stored next to the value that was applied.
        /// </summary>
        private static IEnumerable<PedidoPagamentoDinheiro> CriarItensPagamentoDinheiro(IEnumerable<ItemPagamentoMobileDto> pedidoPagamentoMobileDtos)
        {
            return pedidoPagamentoMobileDtos.Where(x => x.IsDinheiro)
                .Select(pagamento => PedidoPagamentoDinheiro.Criar()
                .ComValor(pagamento.Valor)
                .ComValorDigitado(pagamento.ValorDigitado))
                .ToListEmptyWhenNull();
        }
    }
}
