/*
 * Ties the point-of-sale client to fuelling handling. It wraps a client actor system that is
 * started, connected and disconnected on request. At construction it registers event handlers, so
 * a user login connects the actor system and a logoff disconnects it. When a fuel item or a whole
 * pre-document is cancelled, it gathers the affected fuelling ids. For cupom fiscal emitters it
 * asks the remote fuel module service to mark them cancelled, and for any other emitter type it
 * publishes a request to make them pending again.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Modulo.PontoDeVendas.Actors;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Interfaces;
using ViewModels = Otus.Modulo.PontoDeVendas.ViewModels;
using System.Collections.Generic;
using System.Linq;
using Models = Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public class PostoService : IPostoService
    {
        #region private Fields
        private readonly PontoDeVendaClientActorSystem _actorSystem;
        private readonly IEventPublisher _eventPublisher;
        private readonly IWService _service;
        #endregion

        #region Construtores

        public PostoService(IClientActorSystem actorSystem, IEventPublisher eventPublisher, IWService service)
        {
            // The `as` cast yields null when the injected actor system is not a
            // PontoDeVendaClientActorSystem. Criar, Conectar and Desconectar all dereference this
            // field, so the instance must be of that concrete type.
            _actorSystem = actorSystem as PontoDeVendaClientActorSystem;
            _eventPublisher = eventPublisher;
            _service = service;

            // Evento referente ao cancelamento de itens
            eventPublisher.GetEvent<CancelouItemEvent>(ProcessarAbastecimentoItemCancelado);

            // Evento referente ao cancelamento do documento fiscal.
            eventPublisher.GetEvent<CancelouPreDocumentoFiscalEvent>(ProcessarAbastecimentoCancelado);

            //Evento referente ao usuário que se autenticou
            eventPublisher.GetEvent<Models.Sessoes.AutenticouEvent>(ProcessarAutenticacao);

            //Evento referente ao usuário que deslogou
            eventPublisher.GetEvent<Models.Sessoes.ExecutouLogOffEvent>(ProcessarLogOff);
        }

        #endregion

        #region Interfaces e métodos públicos
        /// <summary>
        /// Both session handlers ignore the event payload and only toggle the actor system
        /// connection.
        /// </summary>
        private void ProcessarLogOff(Models.Sessoes.ExecutouLogOffEvent obj)
        {
            Desconectar();
        }

        private void ProcessarAutenticacao(Models.Sessoes.AutenticouEvent obj)
        {
            Conectar();
        }
        public void Criar()
        {
            _actorSystem.Iniciar();
        }

        public void Desconectar()
        {
            _actorSystem.Desconectar();
        }

        public void Conectar()
        {
            _actorSystem.Conectar();
        }
        #endregion

        #region Métodos privados
        /// <summary>
        /// Método que é utilizado para quando o o abastecimento for cancelado ou excluido
        /// </summary>
        private void ProcessarAbastecimentoItemCancelado(CancelouItemEvent obj)
        {
            // Valida se o tipo de item que o usuário selecionou na tela é do tipo combustível
            if (!(obj.ItemDocumentoFiscal is ViewModels.ItemDocumentoFiscalCombustivel item))
                return;

            // Only ItemDocumentoFiscalCombustivel items reach this point. For a cupom fiscal
            // emitter, the single fuelling id goes to the remote module service to be marked
            // cancelled. For any other emitter type, it is wrapped in a
            // TornarAbastecimentosPendentesRequest and published.
            if (obj.EmissorService.Tipo == TipoMovimentacao.CupomFiscal)
                _service.Canal<IPostoCombustivelModuleService>(x => x.AtualizarStatusAbastecimentosCancelado(new[] { item.Abastecimento.Id }));
            else
                _eventPublisher.Publish(new TornarAbastecimentosPendentesRequest(new[] { item.Abastecimento.Id }));
        }

        /// <summary>
        /// Método que é utilizado para quando o o abastecimento for cancelado ou excluido
        /// </summary>
        private void ProcessarAbastecimentoCancelado(CancelouPreDocumentoFiscalEvent @event)
        {
            // Ids come from the pre-document's items when it is present, otherwise from the
            // document identifier. If the pre-document is null and the identifier is null or
            // whitespace, nothing is done.
            if (HelperObject.IsNotNull(@event.PreDocumentoFiscal))
            {
                // OfType is deferred, so the filter runs again on each later enumeration by Any
                // and Select. A pre-document with no fuel items returns early, with no remote call
                // and nothing published.
                var itensCombustivel = @event.PreDocumentoFiscal.Itens.OfType<ViewModels.ItemDocumentoFiscalCombustivel>();

                if (!itensCombustivel.Any())
                    return;

                if (@event.EmissorService.Tipo == TipoMovimentacao.CupomFiscal)
                    _service.Canal<IPostoCombustivelModuleService>(x => x.AtualizarStatusAbastecimentosCancelado(itensCombustivel.Select(y => y.Abastecimento.Id)));
                else
                    _eventPublisher.Publish(new TornarAbastecimentosPendentesRequest(itensCombustivel.Select(y => y.Abastecimento.Id).ToListEmptyWhenNull()));
            }
            else if (!string.IsNullOrWhiteSpace(@event.IdentificadorDocumento))
            {
                if (@event.EmissorService.Tipo == TipoMovimentacao.CupomFiscal)
                {
                    // Without the items, the cupom fiscal path sends the emitter type, the
                    // document identifier and the emitter's fabrication number, so the remote
                    // service locates the fuellings itself.
                    string numeroFabricacao = @event.EmissorService.RetornarNumeroFabricacao();
                    _service.Canal<IPostoCombustivelModuleService>(x => x.AtualizarStatusAbastecimentosCupomFiscal(@event.EmissorService.Tipo, @event.IdentificadorDocumento, numeroFabricacao));
                }
                else
                {
                    // For other emitter types, the remote service is queried for the fuelling ids
                    // tied to this movement, and the result is published as a pending request.
                    IEnumerable<string> listaDeAbastecimentos = _service.Canal(
                        (IPostoCombustivelModuleService service) => service.ObterAbastecimentosPorMovimentacao(@event.EmissorService.Tipo, @event.IdentificadorDocumento));
                    _eventPublisher.Publish(new TornarAbastecimentosPendentesRequest(listaDeAbastecimentos.ToListEmptyWhenNull()));
                }
            }
        }

        #endregion
    }
}
