/*
 * Handles iFood orders for the user's company in several ways. It builds a period report that
 * lists orders and adds up their items and situations. It marks an order ready for pickup by
 * posting to the iFood API, saving the order and publishing an update event. It runs a paged
 * search. It also prepares a per-company polling loop: each pass checks the merchant's status,
 * pulls pending events, sends each event to a handler by its fullCode and then confirms reading of
 * the whole batch.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood;
using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosIfood;
using MelriRa.Domain.Main.Services.BaseService.Interfaces;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Classes.Ifood;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Events;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Statuses;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class PedidoIfoodAppService : IPedidoIfoodAppService
    {
        /// <summary>
        /// Builds the period report in three passes over the same filtered orders: one row per
        /// order with its items, then item totals across all orders, then a count per situation
        /// description.
        /// </summary>
        public DocumentosAuxiliaresPorPeriodoDto PedidoIfoodPorPeriodo(SituacaoPedidoIfood situacaoPedidoIfood, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            var specification = PedidoIfoodSpecifications.PorDataCriacaoPedido(dataInicial, dataFinal);

            // Each specification call takes the previous specification as input, so the
            // creation-date range, company and situation filters are all in the final query.
            specification = PedidoIfoodSpecifications.PorSituacao(PedidoIfoodSpecifications.PorEmpresa(specification, usuarioIdentity.IdEmpresa), situacaoPedidoIfood);

            // Each order is projected with its own item list. The displayed number comes from
            // displayId through ToLong. The payment text shows the prepaid and pending amounts
            // side by side.
            List<DocumentoAuxiliarPeriodoMovimentacaoDto> movimentacoes = _pedidoIfoodRepositoryRead.Find(specification)
                .Select(movimentacao => new
                {
                    movimentacao,
                    itens = movimentacao.Pedido.items
                }).Select(a => new DocumentoAuxiliarPeriodoMovimentacaoDto()
                {
                    Numero = a.movimentacao.Pedido.displayId.ToLong(),
                    Cliente = a.movimentacao.Pedido.customer.name.RemoverCaracteresNaoImprimiveis(),
                    Data = a.movimentacao.Pedido.createdAt,
                    TotalProdutos = a.movimentacao.Pedido.total.subTotal,
                    Situacao = a.movimentacao.Situacao.RetornarDescricao(),
                    Pagamento = string.Format("Valor pago: {0} Valor pendente: {1}", a.movimentacao.Pedido.payments.prepaid, a.movimentacao.Pedido.payments.pending),
                    Itens = a.itens.Select(item => new DocumentoAuxiliarPeriodoItemDto()
                    {
                        CodigoInterno = item.externalCode,
                        Descricao = item.name,
                        Quantidade = item.quantity,
                        Preco = item.unitPrice,
                        Total = item.totalPrice
                    }),
                    Total = a.movimentacao.Pedido.total.orderAmount
                }).ToListEmptyWhenNull();

            // Groups items from every order by both internal code and description. For example,
            // code "10" named "X" with quantities 2 and 3 in two orders gives one row with
            // quantity 5 and the two totals summed. The same code under a different name gives a
            // separate row.
            List<DocumentoAuxiliarPorPeriodoItemAcumuladoDto> itensAcumulados = movimentacoes.SelectMany(x => x.Itens).GroupBy(g => new
            {
                g.CodigoInterno,
                g.Descricao
            }).Select(s => new DocumentoAuxiliarPorPeriodoItemAcumuladoDto()
            {
                CodigoInterno = s.Key.CodigoInterno,
                Descricao = s.Key.Descricao,
                Quantidade = s.Sum(x => x.Quantidade),
                Total = s.Sum(x => x.Total)
            }).ToListEmptyWhenNull();

            // Counts orders per situation description text. An empty order list gives an empty
            // summary, not a null one.
            List<DocumentoAuxiliarPorPeriodoSituacaoAcumuladoDto> resumoSituacoes = movimentacoes.GroupBy(g => new
            {
                g.Situacao
            }).Select(s => new DocumentoAuxiliarPorPeriodoSituacaoAcumuladoDto()
            {
                Situacao = s.Key.Situacao,
                Quantidade = s.Count()
            }).ToListEmptyWhenNull();

            return new DocumentosAuxiliaresPorPeriodoDto()
            {
                Movimentacoes = movimentacoes,
                ItensAcumulados = itensAcumulados,
                ResumoSituacoes = resumoSituacoes
            };
        }

        /// <summary>
        /// Publishes the company id together with the projected DTO after a change to an order has
        /// been saved.
        /// </summary>
        private void NotificarAtualizacaoPedidoIfood(string idEmpresa, PedidoIfoodDto pedidoIfoodDto)
        {
            _eventPublisher.Publish(new AtualizouPedidoIfoodEvent(idEmpresa, pedidoIfoodDto));
        }

        public async Task DisponibilizarRetirada(IUsuarioIdentity usuarioIdentity, string id)
        {
            // The id goes through TryParseReferencia before the lookup. If no order is found,
            // nothing is posted, saved or published.
            var pedido = _pedidoIfoodRepositoryRead.GetById(id.TryParseReferencia());

            if (pedido.IsNotNull())
            {
                // The API call comes first, so if the post throws, the order is not marked
                // finished, saved or announced.
                await _ifoodService.GetApiService(usuarioIdentity.IdEmpresa).GetApi().PostAsync<CreateOrderReady, Order>(CreateOrderReady.Criar().ComId(pedido.Pedido.id));

                // Terminar records the user's name on the order. The change is persisted next, and
                // the event is published only after the update completes.
                pedido.Terminar(usuarioIdentity.NomeUsuario);

                await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);

                this.NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
            }
        }

        public async Task<PaginaEntityDto> Pesquisar(IUsuarioIdentity usuarioIdentity, FiltroSituacaoPedidoIfood filtroSituacaoPedidoIfood, string informacao, short pagina = 1, short tamanho = 30)
        {
            // The base filter is company, then the situation filter, then only orders that
            // PorPedidoValido accepts.
            var specification = PedidoIfoodSpecifications.PorPedidoValido(PedidoIfoodSpecifications.PorSituacao(PedidoIfoodSpecifications.PorEmpresa(usuarioIdentity.IdEmpresa), filtroSituacaoPedidoIfood));

            // With no search text, the results are narrowed further by PorFinalizadoDesdeOntem.
            // Any search text skips this extra restriction.
            if (string.IsNullOrWhiteSpace(informacao))
            {
                specification = PedidoIfoodSpecifications.PorFinalizadoDesdeOntem(specification);
            }

            // Pages are taken after sorting by Id descending. The defaults are page 1 with 30
            // rows. The search text passes through ExpandirNumeroPedido first.
            var findResult = await _pedidoIfoodRepositoryRead.Find(specification, ExpandirNumeroPedido(informacao), pagina, tamanho, SortType.Desc, i => i.Id);

            return PaginaProjection.ProjectedAsDto(findResult, PedidoIfoodProjection.ProjectedAsCollectionDto(findResult.Lista));
        }

        /// <summary>
        /// Turns a short all-digit order number into a pipe-separated list of zero-padded variants
        /// up to four digits. For "12", Range(0, 3) gives "12|012|0012". For "7" it gives
        /// "7|07|007|0007".
        /// </summary>
        private static string ExpandirNumeroPedido(string informacao)
        {
            string numero = (informacao ?? string.Empty).Trim();
            // Empty or null text, text of four or more characters, and text with any non-digit are
            // returned as given. Only the trimmed value is padded.
            if (numero.Length == 0 || numero.Length >= 4 || !numero.All(char.IsDigit))
            {
                return informacao;
            }

            return string.Join("|", Enumerable.Range(0, 4 - numero.Length + 1)
                .Select(zeros => new string('0', zeros) + numero));
        }

        /// <summary>
        /// If the company is already being monitored, this returns at once, so each company gets
        /// only one loop. The thread is created here and handed to SetarThread, which is not called
        /// at all when monitoring is already on.
        /// </summary>
        private void MonitorarPolling(IUsuarioIdentity usuarioIdentity)
        {
            if (_ifoodService.IsMonitoring(usuarioIdentity.IdEmpresa))
            {
                return;
            }

            var thread = new Thread(async () =>
            {
                // Each pass checks the store status and then processes events, in that order. It
                // then waits for the configured interval.
                while (true)
                {
                    try
                    {
                        await VerificarStatusRestaurante(usuarioIdentity);
                        await ProcessarEventos(usuarioIdentity);
                    }
                    catch (Exception e)
                    {
                        // For an AggregateException, the inner exception's message is the one
                        // tested and logged.
                        var mensagem = e is AggregateException ? e.InnerException.Message : e.Message;

                        // Messages containing "already fired" or "already began" are retried after
                        // 500 ms. These retries skip both the error log and the normal interval
                        // wait.
                        if (mensagem.Contains("already fired") || mensagem.Contains("already began"))
                        {
                            await Task.Delay(500);
                            continue;
                        }

                        LoggerFactory.CreateLog().LogError(string.Format("MonitorarPolling {0}", "Erro: ") + mensagem, e);
                    }

                    // GetIntervalo is in seconds and is read again on every pass. An interval of
                    // 30 gives a 30000 ms delay.
                    await Task.Delay(_ifoodService.GetApiService(usuarioIdentity.IdEmpresa).GetIntervalo() * 1000);
                }
            });

            _ifoodService.SetarThread(thread, usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Closes the store through FecharLoja when any returned status has the state "ERROR" or
        /// "CLOSED". A null status list does nothing.
        /// </summary>
        private async Task VerificarStatusRestaurante(IUsuarioIdentity usuarioIdentity)
        {
            var merchantId = _ifoodService.GetApiService(usuarioIdentity.IdEmpresa).GetMerchantId();

            var list = await _ifoodService.GetApiService(usuarioIdentity.IdEmpresa).GetApi().GetAsync<ListStatuses, IEnumerable<Status>>(ListStatuses.Criar().ComMerchantId(merchantId));

            if (list.IsNotNull())
            {
                if (list.Any(x => x.state.Equals("ERROR") || x.state.Equals("CLOSED")))
                {
                    // The message is taken from the first status in the list, whatever its state.
                    // It becomes "title-subtitle" when present, otherwise the reason passed is
                    // null.
                    var erro = list.FirstOrDefault().message;

                    if (erro.IsNotNull())
                    {
                        this.FecharLoja(usuarioIdentity, string.Format("{0}-{1}", erro.title, erro.subtitle));
                    }
                    else
                    {
                        this.FecharLoja(usuarioIdentity, null);
                    }
                }
            }
        }

        private async Task ProcessarEventos(IUsuarioIdentity usuarioIdentity)
        {
            var events = await _ifoodService.GetApiService(usuarioIdentity.IdEmpresa).GetApi().GetAsync<ListEvents, IEnumerable<Event>>(ListEvents.Criar().ComMerchantId(_ifoodService.GetApiService(usuarioIdentity.IdEmpresa).GetMerchantId()));

            // A null or empty batch returns early, and no confirmation call is made.
            if (events.IsNull() || !events.Any())
            {
                return;
            }

            try
            {
                // An exception in one event's handler is logged with its fullCode and orderId, and
                // the remaining events still run.
                foreach (var @event in events)
                {
                    try
                    {
                        await ProcessarEvento(usuarioIdentity, @event);
                    }
                    catch (Exception e)
                    {
                        LoggerFactory.CreateLog().LogError(string.Format("ProcessarEvento {0} {1}", @event.fullCode, @event.orderId), e);
                    }
                }
            }
            finally
            {
                // The finally block confirms the whole batch, including events whose handler
                // threw.
                await ConfirmarLeituraEventos(usuarioIdentity, events);
            }
        }

        /// <summary>
        /// Routes by an exact, case-sensitive match on fullCode. Codes not listed here are ignored,
        /// yet the caller still confirms them as read.
        /// </summary>
        private async Task ProcessarEvento(IUsuarioIdentity usuarioIdentity, Event @event)
        {
            if (@event.fullCode.Equals("PLACED"))
            {
                await IntegrarPedidoRestaurante(usuarioIdentity, @event);
            }
            else if (@event.fullCode.Equals("CANCELLED"))
            {
                await CancelarPedido(usuarioIdentity, @event);
            }
            else if (@event.fullCode.Equals("DISPATCHED"))
            {
                await EntregarPedido(usuarioIdentity, @event);
            }
            else if (@event.fullCode.Equals("CONCLUDED"))
            {
                await ConcluirPedido(usuarioIdentity, @event);
            }
            else if (@event.fullCode.Equals("CONFIRMED"))
            {
                await ConfirmarPedido(usuarioIdentity, @event);
            }
            else if (@event.fullCode.Equals("READY_FOR_INVOICE"))
            {
                await AtualizarPedidoIntegrado(usuarioIdentity, @event);
            }
            else if (@event.fullCode.Equals("CANCELLATION_REQUEST_FAILED"))
            {
                await ProcessarFalhaCancelamento(usuarioIdentity, @event);
            }
            else if (@event.fullCode.Equals("CONSUMER_CANCELLATION_REQUESTED"))
            {
                await ProcessarCancelamentoSolicitadoPeloConsumidor(usuarioIdentity, @event);
            }
            else if (@event.fullCode.Equals("CONSUMER_CANCELLATION_DENIED"))
            {
                await ProcessarCancelamentoNegado(usuarioIdentity, @event);
            }
            else if (@event.fullCode.Equals("CONSUMER_CANCELLATION_ACCEPTED"))
            {
                await ProcessarCancelamentoAceito(usuarioIdentity, @event);
            }
            else if (@event.fullCode.Equals("DELIVERY_ADDRESS_CHANGE_REQUESTED"))
            {
                await ProcessarAlteracaoEndereco(usuarioIdentity, @event);
            }
            else if (@event.fullCode.Equals("ASSIGN_DRIVER"))
            {
                await AtribuirEntregador(usuarioIdentity, @event);
            }
            else if (@event.fullCode.Equals("DELIVERY_DRIVER_DEALLOCATED"))
            {
                await DesalocarEntregador(usuarioIdentity, @event);
            }
        }
    }
}
