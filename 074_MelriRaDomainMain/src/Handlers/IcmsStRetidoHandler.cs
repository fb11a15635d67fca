/*
 * Keeps per-product balances of ICMS ST retained on purchases in step with fiscal documents. When
 * a document becomes effective, a purchase invoice opens one balance per product from its
 * non-cancelled, stock-moving ST items, and an outgoing document draws those balances down, oldest
 * first. When a document is cancelled, the purchase's balances are marked cancelled and an
 * outgoing document's quantity is given back to balances, newest first. Each Handle method calls
 * two steps in order. Every step except the purchase cancellation runs on a background task and
 * logs any exception instead of throwing it.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.SaldosIcmsStRetido;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Runtime.CompilerServices;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using System.Linq;

namespace MelriRa.Domain.Main.Handlers
{
    /// <summary>
    /// Handles both the effective and the cancelled fiscal-document events, reading balances
    /// through one repository and writing them through the other.
    /// </summary>
    [DoNotVirtualize]
    public class IcmsStRetidoHandler :
        IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
        IDomainEventHandler<CancelouDocumentoFiscalEvent>
    {
        private readonly IRepositoryRead<SaldoIcmsStRetido> _saldoIcmsStRetidoRepositoryRead;
        private readonly IRepositoryBaseWrite<SaldoIcmsStRetido> _saldoIcmsStRetidoRepositoryWrite;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IcmsStRetidoHandler(IRepositoryRead<SaldoIcmsStRetido> saldoIcmsStRetidoRepositoryRead, IRepositoryBaseWrite<SaldoIcmsStRetido> saldoIcmsStRetidoRepositoryWrite)
        {
            _saldoIcmsStRetidoRepositoryRead = saldoIcmsStRetidoRepositoryRead;
            _saldoIcmsStRetidoRepositoryWrite = saldoIcmsStRetidoRepositoryWrite;
            // Sets the static logger factory that the catch blocks below use; each construction
            // sets it again.
            LoggerFactory.SetCurrent(new TraceSourceLogFactory());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            // Both steps start their own tasks and return at once, so they may run concurrently
            // and neither waits for the other; an exception inside a task is logged, not raised to
            // the caller.
            SalvarSaldoIcmsStRetido(domainEvent);
            AlterarSaldoIcmsStRetidoParaSaida(domainEvent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlterarSaldoIcmsStRetidoParaSaida(EfetivouDocumentoFiscalEvent domainEvent)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var entidade = domainEvent.Entity;

                    // Only outgoing movements consume balances; any other document ends the task
                    // without writing anything.
                    if (!entidade.Is<IMovimentacaoSaida>())
                        return;

                    // Only non-cancelled, stock-moving items with ST already charged count here;
                    // items with ST charged on this document do not reduce balances.
                    var itensProduto = entidade.Itens.OfType<IItemDocumentoFiscalProduto>()
                        .Where(i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.Percentual is IPercentualCobradoAnteriormentePorSubstituicaoTributaria).ToListEmptyWhenNull();

                    // Lines for the same product are merged, so a document with 3 and 2 units of
                    // one product consumes 5 in one pass.
                    var itensSaldoIcmsStRetido = itensProduto.GroupBy(g => new { g.ProdutoServicoEmpresaReferencia }).Select(s => new
                    {
                        ProdutoEmpresaReferencia = s.Key.ProdutoServicoEmpresaReferencia,
                        Quantidade = s.Sum(x => x.Quantidade)
                    }).ToListEmptyWhenNull();

                    foreach (var itemSaldoIcmsStRetido in itensSaldoIcmsStRetido)
                    {
                        var quantidadeEntrada = itemSaldoIcmsStRetido.Quantidade;

                        // Loads the product's open balances, oldest movement first, so consumption
                        // is first-in first-out; cancelled or exhausted balances are skipped.
                        var saldoIcmsStRetido = _saldoIcmsStRetidoRepositoryRead.GetByFields(y => y.ProdutoEmpresaReferencia.Equals(itemSaldoIcmsStRetido.ProdutoEmpresaReferencia),
                                                                                              y => !y.Cancelado,
                                                                                              y => y.SaldoRestante > 0).OrderBy(x => x.DataMovimentacao);

                        foreach (var saldoReferencia in saldoIcmsStRetido)
                        {
                            // Example: selling 10 against open balances of 4 then 8 zeroes the 4,
                            // leaving 6, then lowers the 8 by 6 and stops. An exact match takes
                            // the else branch. Any quantity beyond all open balances is left
                            // unapplied.
                            if (saldoReferencia.SaldoRestante < quantidadeEntrada)
                            {
                                quantidadeEntrada = quantidadeEntrada - saldoReferencia.SaldoRestante;

                                saldoReferencia.ZerarSaldoIcmsStRetido();

                                continue;
                            }
                            else
                            {
                                saldoReferencia.BaixarSaldoIcmsStRetido(quantidadeEntrada);
                                break;
                            }
                        }

                        // Issues one write per product with the balances read above; the returned
                        // task is not awaited.
                        _saldoIcmsStRetidoRepositoryWrite.UpdateAsync(saldoIcmsStRetido);
                    }

                }
                catch (Exception ex)
                {
                    // Logs the document id with the exception so the failed event can be traced.
                    LoggerFactory.CreateLog().LogError(string.Format("Falha ao tratar ICMS ST Retido!\nDocumento Fiscal: {0}\n", domainEvent.Entity.Id), ex);
                }
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SalvarSaldoIcmsStRetido(EfetivouDocumentoFiscalEvent domainEvent)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Only a purchase invoice opens balances; any other document ends the task.
                    var notaFiscalCompra = domainEvent.Entity as NotaFiscalCompra;

                    if (notaFiscalCompra == null)
                        return;

                    // Unlike consumption, items with ST charged on this purchase also open
                    // balances, alongside items with ST already charged.
                    var itensProduto = notaFiscalCompra.Itens.OfType<IItemDocumentoFiscalProduto>().Where(i =>
                        !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque &&
                        (i.Percentual is IPercentualCobradoAnteriormentePorSubstituicaoTributaria ||
                        i.Percentual is IPercentualSubstituicaoTributaria)).ToListEmptyWhenNull();

                    // Creates one balance per product per invoice, carrying the invoice id used
                    // later for cancellation and the entry date used for ordering.
                    var itensSaldoIcmsStRetido = itensProduto.GroupBy(g => new { g.ProdutoServicoEmpresaReferencia }).Select(s => new
                    {
                        ProdutoServicoEmpresaReferencia = s.Key.ProdutoServicoEmpresaReferencia,
                        Id = notaFiscalCompra.Id,
                        DataHoraEntradaSaida = notaFiscalCompra.DataHoraEntradaSaida,
                        Quantidade = s.Sum(x => x.Quantidade),
                        BaseCalculoSt = s.Sum(x =>
                        {
                            // An item whose percentual implements both interfaces takes the
                            // retained value, because that check runs first.
                            var percentualRetido = x.Percentual as IPercentualCobradoAnteriormentePorSubstituicaoTributaria;
                            if (percentualRetido != null)
                                return percentualRetido.BaseCalculoStRetido;

                            var percentualSt = x.Percentual as IPercentualSubstituicaoTributaria;
                            return percentualSt != null ? percentualSt.ValorBaseCalculoSt : 0m;
                        }),
                        ValorIcmsSt = s.Sum(x =>
                        {
                            var percentualRetido = x.Percentual as IPercentualCobradoAnteriormentePorSubstituicaoTributaria;
                            if (percentualRetido != null)
                                return percentualRetido.ValorIcmsStRetido;

                            var percentualSt = x.Percentual as IPercentualSubstituicaoTributaria;
                            return percentualSt != null ? percentualSt.ValorSt : 0m;
                        }),
                        ValorIcms = s.Where(x => x.Percentual is IPercentualCobradoAnteriormentePorSubstituicaoTributaria ||
                                                 x.Percentual is IPercentualTributado && x.Percentual is IPercentualSubstituicaoTributaria).Sum(x =>
                        {
                            // Sums own ICMS only for items with ST already charged, or items that
                            // are both taxed and under ST; because && binds before ||, a plain ST
                            // item that is not taxed adds nothing.
                            var percentualRetido = x.Percentual as IPercentualCobradoAnteriormentePorSubstituicaoTributaria;
                            if (percentualRetido != null)
                                return percentualRetido.ValorIcmsSubstituto;

                            var percentualTributado = x.Percentual as IPercentualTributado;
                            return percentualTributado != null ? percentualTributado.Valor : 0m;
                        })

                    }).Select(x => SaldoIcmsStRetido.Criar()
                                          .ComProdutoEmpresaReferencia(x.ProdutoServicoEmpresaReferencia)
                                          .ComMovimentacaoReferencia(x.Id)
                                          .ComDataMovimentacao(x.DataHoraEntradaSaida)
                                          .ComQuantidadeCompra(x.Quantidade)
                                          .ComSaldoRestante(x.Quantidade)
                                          .ComBaseCalculoStCompra(x.BaseCalculoSt)
                                          .ComValorStCompra(x.ValorIcmsSt)
                                          .ComValorIcms(x.ValorIcms)).ToListEmptyWhenNull().Where(x => x.BaseCalculoStCompra > 0 || x.ValorStCompra > 0);

                    // The remaining balance starts equal to the bought quantity. Groups with both
                    // a zero ST base and a zero ST value are filtered out before the add, and the
                    // add is not awaited.
                    _saldoIcmsStRetidoRepositoryWrite.AddAsync(itensSaldoIcmsStRetido);

                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError(string.Format("Falha ao tratar ICMS ST Retido!\nDocumento Fiscal: {0}\n", domainEvent.Entity.Id), ex);
                }
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            // The purchase cancellation runs on the calling thread, while the reversal starts as a
            // task and returns at once.
            CancelarSaldoIcmsStRetido(domainEvent);
            ReverterSaldoIcmsStRetidoParaEntrada(domainEvent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CancelarSaldoIcmsStRetido(CancelouDocumentoFiscalEvent domainEvent)
        {
            try
            {
                var compra = domainEvent.Entity as NotaFiscalCompra;

                // Cancels every non-cancelled balance this purchase opened, however much of it has
                // already been consumed.
                if (compra != null)
                {
                    var saldoCompras = _saldoIcmsStRetidoRepositoryRead.GetByFields(x => x.MovimentacaoReferencia.Equals(compra.Id), x => !x.Cancelado).Select(y => (SaldoIcmsStRetido)y.Cancelar());
                    _saldoIcmsStRetidoRepositoryWrite.UpdateAsync(saldoCompras);
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError(string.Format("Falha ao tratar cancelamento de ICMS ST Retido!\nDocumento Fisacl: {0}\n", domainEvent.Entity.Id), ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReverterSaldoIcmsStRetidoParaEntrada(CancelouDocumentoFiscalEvent domainEvent)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var saida = domainEvent.Entity;

                    // Only outgoing movements give quantity back to balances.
                    if (!saida.Is<IMovimentacaoSaida>())
                        return;

                    // Uses the same item filter as consumption, so the reversal covers the same
                    // items that were drawn down.
                    var itensProduto = saida.Itens.OfType<IItemDocumentoFiscalProduto>()
                        .Where(i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.Percentual is IPercentualCobradoAnteriormentePorSubstituicaoTributaria).ToListEmptyWhenNull();

                    var itensSaldoIcmsStRetido = itensProduto.GroupBy(g => new { g.ProdutoServicoEmpresaReferencia }).Select(s => new
                    {
                        ProdutoEmpresaReferencia = s.Key.ProdutoServicoEmpresaReferencia,
                        Quantidade = s.Sum(x => x.Quantidade)
                    }).ToListEmptyWhenNull();

                    foreach (var itemSaldoIcmsStRetido in itensSaldoIcmsStRetido)
                    {
                        var quantidadeEntrada = itemSaldoIcmsStRetido.Quantidade;

                        // Loads balances that have had something consumed, newest movement first,
                        // so the most recent draw-downs are restored first; full, untouched
                        // balances are skipped.
                        var saldoIcmsStRetido = _saldoIcmsStRetidoRepositoryRead.GetByFields(y => y.ProdutoEmpresaReferencia.Equals(itemSaldoIcmsStRetido.ProdutoEmpresaReferencia),
                                                                                              y => !y.Cancelado).Where(x => x.SaldoRestante == 0 || x.SaldoRestante < x.QuantidadeCompra).OrderByDescending(x => x.DataMovimentacao).ToListEmptyWhenNull();

                        foreach (var saldoReferencia in saldoIcmsStRetido)
                        {
                            // Example: returning 10 against affected balances with bought
                            // quantities of 6 then 8 refills the 6, leaving 4, then adds 4 to the
                            // next balance and stops. The comparison uses the bought quantity, not
                            // the amount consumed from that balance.
                            if (saldoReferencia.QuantidadeCompra < quantidadeEntrada)
                            {
                                quantidadeEntrada = quantidadeEntrada - saldoReferencia.QuantidadeCompra;

                                saldoReferencia.PreencherSaldoIcmsStRetido();

                                continue;
                            }
                            else
                            {
                                saldoReferencia.AdicionarSaldoIcmsStRetido(quantidadeEntrada);
                                break;
                            }
                        }

                        // Saves the whole list for the product; the call is not awaited.
                        _saldoIcmsStRetidoRepositoryWrite.UpdateAsync(saldoIcmsStRetido);
                    }

                }
                catch (Exception ex)
                {
                    // Logs the document id with the exception so the failed event can be traced.
                    LoggerFactory.CreateLog().LogError(string.Format("Falha ao tratar ICMS ST Retido!\nDocumento Fiscal: {0}\n", domainEvent.Entity.Id), ex);
                }
            });
        }
    }
}
