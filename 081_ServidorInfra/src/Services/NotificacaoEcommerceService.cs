/*
 * Polls the e-commerce API for new-order notifications for each active emitter and publishes each
 * one as a MensagemRequest. Start works on its own thread. It stops the e-commerce service, passes
 * it the configuration repositories, and registers a polling thread for each emitter with a valid
 * e-commerce configuration. The constructor ties Start to SalvouConfiguracaoEvent, so saving a
 * configuration rebuilds the pollers.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Events.AuxiliaresEv;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;
using Servidor.Infra.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Servidor.Infra.Services
{
    public class NotificacaoEcommerceService : INotificacaoEcommerceService
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IEcommerceService _ecommerceService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        public NotificacaoEcommerceService(IInstanciaService instanciaService)
        {
            _ecommerceService = instanciaService.RetornarInstancia<IEcommerceService>();
            _pessoaRepositoryRead = instanciaService.RetornarInstancia<IPessoaRepositoryRead>();
            _eventPublisher = instanciaService.RetornarInstancia<IEventPublisher>();
            _configuracaoServidorRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>();
            _configuracaoRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoRepositoryRead>();

            // Every configuration save calls Start again, which calls Stop and then registers the
            // polling actions anew.
            _eventPublisher.GetEvent<SalvouConfiguracaoEvent>(x => Start());
        }

        public void Start()
        {
            // Inicia a thread
            new Thread(() =>
            {
                try
                {
                    // Stop runs first inside the new thread, so each restart calls Parar before
                    // any new polling action is registered.
                    Stop();

                    // The repositories are handed over before the loop, because SetarPollingAction
                    // and GetApi are used afterwards for the same service.
                    _ecommerceService.PreencherRepositorios(_configuracaoServidorRepositoryRead, _configuracaoRepositoryRead);

                    foreach (Pessoa pessoa in ObterEmitentes())
                    {
                        // The same id string, from ToStringEmptyWhenDefault, is used for the
                        // configuration check, for the poller and as the registration key.
                        if (IsConfiguracaoEcommerceValid(pessoa.Id.ToStringEmptyWhenDefault()))
                            _ecommerceService.SetarPollingAction(GetPollingThread(pessoa.Id.ToStringEmptyWhenDefault()), pessoa.Id.ToStringEmptyWhenDefault());
                    }
                }
                catch (Exception e)
                {
                    LoggerFactory.CreateLog().LogError("Erro ao iniciar serviço de notificações do e-commerce", e);
                }
            }).Start();
        }

        private IEnumerable<Pessoa> ObterEmitentes()
        {
            return _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmitente(EntitySpecification<Pessoa>.Ativo()));
        }

        private bool IsConfiguracaoEcommerceValid(string empresaId)
        {
            // Reads the Ecommerce.Valido flag from the company configuration.
            return _configuracaoRepositoryRead.Get(empresaId).Ecommerce.Valido;
        }

        private Thread GetPollingThread(string empresaId)
        {
            // The thread is only created here. It is passed to SetarPollingAction, and starting it
            // is left to the e-commerce service.
            return new Thread(async () =>
            {
                // The loop never ends. Each error is logged and polling goes on.
                while (true)
                {
                    try
                    {
                        // The sleep comes before the request, so the first poll happens one minute
                        // after the thread starts.
                        Thread.Sleep(TimeSpan.FromMinutes(1));
                        // If GetApi returns null, awaiting the null task throws. The catch logs it
                        // and the loop tries again after the next sleep.
                        IEnumerable<Notificacao> notificacoes = await _ecommerceService.GetApi(empresaId)?.Get<Notificacao>(Notificacao.Criar().EndPoint);

                        foreach (Notificacao @event in notificacoes)
                        {
                            // One message is published per notification returned.
                            _eventPublisher.Publish(new MensagemRequest(CriarNotificacao(empresaId, @event)));
                        }
                    }
                    catch (Exception e)
                    {
                        new GerarLog().GravarLog($"Erro ao obter notificações do e-commerce: {HelperException.GetLastException(e)}");
                    }
                }
            })
            {
                // As a background thread, it does not keep the process alive on shutdown.
                Priority = ThreadPriority.Lowest,
                IsBackground = true,
            };
        }

        /// <summary>
        /// The order number is used both as the contact and in the details. The message has the
        /// current local time, type EcommerceNovoPedido and titulo "PedidoEcommerceListaView".
        /// </summary>
        private static NotificacaoMensagem CriarNotificacao(string empresaId, Notificacao @event)
        {
            return new NotificacaoMensagem(
                contato: @event.numero_pedido,
                mensagem: "E-commerce - novo pedido",
                descricao: "Novo pedido recebido no e-commerce",
                detalhes: $"Número do pedido:  {@event.numero_pedido}",
                data: DateTime.Now,
                empresaId: empresaId,
                tipo: TipoMensagemNotificacao.EcommerceNovoPedido,
                imagem: string.Empty,
                acao: string.Empty,
                titulo: "PedidoEcommerceListaView");
        }

        public void Stop()
        {
            // The null-conditional call is a no-op if the service was not resolved.
            _ecommerceService?.Parar();
        }
    }
}
