/*
 * A SAT fiscal-coupon emitter built on CFeService that hands device work to an actor in the client
 * actor system and handles that actor's replies as events from the event publisher. The
 * subscriptions are made in the constructor, so replies are handled from the moment the service
 * exists. Inicializar creates the actor on its first call and asks for status on later calls. A
 * status reply sets up the emitter and raises the ready events. A sale reply keeps the emitted
 * CF-e and can e-mail it, and a cancellation reply prints and records the cancellation. Finalizar
 * and CancelarVenda run the base logic first and then send their request to the actor.
 */
using System;
using System.Collections.Generic;
using Akka.Actor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Services;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Messages;
using ConsultarStatusRequest = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.ConsultarStatusRequest;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public class SatService : CFeService, ISatService
    {
        /// <summary>
        /// Set only by Inicializar. Finalizar, CancelarVenda and the ConnectResponse handler send
        /// messages through it, so Inicializar must be called before them.
        /// </summary>
        private IActorRef _satClientActor;
        private readonly IClientActorSystem _actorSystem;
        private readonly IEventPublisher _eventPublisher;
        private readonly IBoletoProxyService _boletoProxyService;

        public SatService(
            IClientActorSystem actorSystem,
            IImpressoraNaoFiscalService impressoraNaoFiscalService,
            ISessaoService sessaoService,
            IEventPublisher eventPublisher,
            IWService service,
            IConfiguracaoClientService configuracaoClientService,
            IRepositoryRead<Movimentacao> movimentacaoRepositoryRead,
            IRepositoryWrite<Movimentacao> movimentacaoRepositoryWrite,
            INotificacao notificacao,
            IShipayService shipayService,
            IRepositoryRead<Pessoa> pessoaRepositoryRead,
            IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite,
            IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead,
            IFarmaciaService farmaciaService,
            ITefService tefService,
            IBoletoProxyService boletoProxyService)
            : base(impressoraNaoFiscalService, sessaoService, service, configuracaoClientService,
                movimentacaoRepositoryRead, movimentacaoRepositoryWrite, notificacao,
                shipayService, pessoaRepositoryRead, valorSangriaRepositoryWrite, valorSangriaRepositoryRead,
                farmaciaService, tefService)
        {
            _actorSystem = actorSystem;
            _eventPublisher = eventPublisher;
            _boletoProxyService = boletoProxyService;
            AssinarEventosDoAtor();
        }

        public void Inicializar()
        {
            // On the first call the actor is created. On later calls a status request is sent
            // instead, and its reply runs the emitter setup in the ConsultarStatusResponse handler
            // again.
            if (_satClientActor.IsNull())
            {
                _satClientActor = _actorSystem.Criar<Actors.SatClientActor>();
            }
            else
            {
                _satClientActor.Tell(new ConsultarStatusRequest());
            }
        }

        public void SetarUltimoCfeDto(CFeDto cFeDto)
        {
            UltimoCfeDto = cFeDto;
        }

        private void AssinarEventosDoAtor()
        {
            // A connection reply leads to a status query, so a reconnect ends in the same setup
            // sequence as the first start.
            _eventPublisher.GetEvent<ConnectResponse>().Subscribe(x =>
            {
                _satClientActor.Tell(new ConsultarStatusRequest());
            });

            _eventPublisher.GetEvent<ConsultarStatusResponse>().Subscribe(x =>
            {
                // The order is emitter setup, then the ready and loaded events, then the fiscal
                // day marked as open with true.
                InicializarEmissor();
                OnEmissorProntoEvent();
                OnEmissorCarregadoEvent();
                OnAlterouEstadoJornadaFiscalEvent(true);
            });

            _eventPublisher.GetEvent<ErroCFeResponse>().Subscribe(x =>
            {
                OnErroAoTransmitirDocumentoFiscalEvent(x.Mensagem);
            });

            _eventPublisher.GetEvent<FalhaCFeResponse>().Subscribe(x =>
            {
                OnFalhaAoTransmitirDocumentoFiscalEvent(new FalhaAoTransmitirDocumentoFiscalEventArgs(x.Codigo, x.Mensagem));
            });

            _eventPublisher.GetEvent<ErroCFeCancResponse>().Subscribe(x =>
            {
                DialogoFactory.MostrarDialogoConfirma(x.Mensagem);
            });

            _eventPublisher.GetEvent<CancelarUltimaVendaResponse>().Subscribe(response =>
            {
                // The last CF-e is cleared before printing, so it is cleared even when printing or
                // cancelling fails. Any exception from either step is discarded here, and the
                // handler does not throw.
                UltimoCfeDto = null;
                try
                {
                    Imprimir(response.CFeCanc);
                    Cancelar(response.CFeCanc, response.UsuarioAutorizouCancelamento);
                }
                catch
                {
                    ;
                } 
            });

            _eventPublisher.GetEvent<EnviarDadosVendaResponse>().Subscribe(x =>
            {
                // UltimoCfeDto is kept for the printing in EfetivouPreDocumentoFiscal, and CfeDto
                // is cleared so the finished sale is no longer the document in progress.
                UltimoCfeDto = x.CFe;
                CfeDto = null;
                OnEmissorTerminouDocumentoFiscalEvent(UltimoCfeDto.NumeroExtrato);
                
                // The e-mail is sent only when the CF-e has a customer document. It runs on a
                // separate task, so this handler does not wait for it.
                if(!string.IsNullOrEmpty(x.CFe.DocumentoCliente))
                    System.Threading.Tasks.Task.Factory.StartNew(() => EnviarEmailCupomFiscalEletronico(x.CFe));
            });
        }

        protected override int ObterNumeroCaixa()
        {
            // The register number comes from the SAT section of the client configuration, not from
            // the ECF setup.
            return ConfiguracaoClientService.ObterConfiguracao().Sat.NumeroPdv;
        }

        public override void Finalizar(IEnumerable<IMensagemPromocional> mensagemPromocional)
        {
            base.Finalizar(mensagemPromocional);
            // The base finalization runs first, so the request carries CfeDto as it stands after
            // it. The sale reply then arrives as EnviarDadosVendaResponse.
            _satClientActor.Tell(new EnviarDadosVendaRequest(CfeDto, false));
        }

        protected override void CancelarVenda(string chaveAcesso, Autorizacao autorizacao)
        {
            base.CancelarVenda(chaveAcesso, autorizacao);
            // The cancellation document is built from the access key, and the authorizing user's
            // name travels with it and comes back in CancelarUltimaVendaResponse.
            _satClientActor.Tell(new CancelarUltimaVendaRequest(ObterCFeCancDto(chaveAcesso),
                autorizacao.NomeUsuario));
        }

        public override void EfetivouPreDocumentoFiscal(Movimentacao movimentacao)
        {
            // This prints the CF-e stored by the last sale reply, then projects the movement to a
            // DTO used for the exchange ticket and the customer values.
            Imprimir(UltimoCfeDto);
            var movimentacaoDto = MelriRa.Application.Core.Projections.MovimentacoesProjection.MovimentacaoProjection
                .ProjectedAsDto(movimentacao);
            //Imprimir ticket troca
            ImprimirTicketTroca(movimentacaoDto);
            ImprimirValoresCliente(movimentacaoDto);

            // The boleto check is run through ThreadPrincipal.Executar, unlike the printing above.
            ThreadPrincipal.Executar(() =>
            {
                ImpressaoBoletoService.Init()
                    .ComBoletoProxyService(_boletoProxyService)
                    .VerificarImpressaoBoletos(movimentacaoDto);
            });
        }

        public void LimparUltimoDocumentoEmitido()
        {
            // Clearing it means a later EfetivouPreDocumentoFiscal call prints no stored CF-e.
            UltimoCfeDto = null;
        }
    }
}
