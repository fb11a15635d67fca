/*
 * Runs the point-of-sale fiscal emitter for the MFe device by talking to an `MfeClientActor`
 * through messages and reacting to its replies on the event publisher. `Inicializar` creates the
 * actor, which is later told to query status. The status reply marks the emitter ready and the
 * fiscal journey open. `Finalizar` sends the sale data, and the matching reply stores and prints
 * the coupon, clears the pending one and starts an e-mail task. `CancelarVenda` sends a
 * cancellation whose reply reprints the original coupon, then prints the cancellation coupon.
 */
using System;
using Akka.Actor;
using MelriRa.Application.Main.Dto.Auxiliares;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Produtos;
using MelriRa.Application.Main.Dto.Financeiros.ContaPagar;
using MelriRa.Application.Main.Dto.Financeiros.ContaReceber;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using System.Collections.Generic;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.VendasAgg;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specifications;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ServiceModels;
using Otus.Infraestrutura.Services;
using Otus.Modulo.PontoDeVendas.Actors;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.Services
{
    /// <summary>
    /// Inherits the coupon building, printing and cancellation bookkeeping from `CFeService`, and
    /// adds the actor round-trips on top.
    /// </summary>
    public class MFePontoVendaService : CFeService, IMFePontoVendaService, ICFeService, IEmissorService
    {
        /// <summary>
        /// Stays null until `Inicializar` runs, so `Finalizar`, `CancelarVenda` and the
        /// `ConnectResponse` handler all depend on `Inicializar` having been called first.
        /// </summary>
        private IActorRef _satClientActor;
        private readonly IEventPublisher _eventPublisher;
        private readonly IClientActorSystem _actorSystem;
        /// <summary>
        /// Cached MFe settings, loaded at construction and replaced whenever a new
        /// `ConfiguracaoMFe` is published.
        /// </summary>
        private MelriRa.Infrastructure.Crosscutting.Config.ConfiguracaoMFe _configuracaoMFe;
        private readonly IBoletoProxyService _boletoProxyService;

        public MFePontoVendaService(IImpressoraNaoFiscalService impressoraNaoFiscalService,
                                    ISessaoService sessaoService,
                                    IEventPublisher eventPublisher,
                                    IWService service,
                                    IConfiguracaoClientService configuracaoClientService,
                                    IRepositoryRead<Movimentacao> movimentacaoRepositoryRead,
                                    IRepositoryWrite<Movimentacao> movimentacaoRepositoryWrite,
                                    INotificacao notificacao,
                                    IClientActorSystem actorSystem,
                                    IShipayService shipayService,
                                    IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa> pessoaRepositoryRead,
                                    IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite,
                                    IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead,
                                    IFarmaciaService farmaciaService,
                                    ITefService tefService,
                                    IBoletoProxyService boletoProxyService)
            : base(impressoraNaoFiscalService, sessaoService, service, configuracaoClientService, movimentacaoRepositoryRead, movimentacaoRepositoryWrite, notificacao, shipayService, pessoaRepositoryRead, valorSangriaRepositoryWrite, valorSangriaRepositoryRead, farmaciaService, tefService)
        {
            _eventPublisher = eventPublisher;
            _actorSystem = actorSystem;
            _boletoProxyService = boletoProxyService;
            // Registers a callback for published `ConfiguracaoMFe` values that swaps the cached
            // settings and reinitializes, so a configuration change takes effect without
            // rebuilding the service.
            eventPublisher.GetEvent<MelriRa.Infrastructure.Crosscutting.Config.ConfiguracaoMFe>(configuracaoMfe =>
                                        {
                                            _configuracaoMFe = configuracaoMfe;
                                            InicializarEmissor();
                                        });
            // Seeds the settings from the stored configuration so `Inicializar` can check them
            // before any configuration is published.
            _configuracaoMFe = ConfiguracaoClientService.ObterConfiguracao().Mfe;
            AssinarEventosDoAtor();
        }

        /// <summary>
        /// Wires each actor reply type to its UI or printing reaction.
        /// </summary>
        private void AssinarEventosDoAtor()
        {
            // Once the actor reports it is connected, asks it for the device status, which leads
            // to the handler below.
            _eventPublisher.GetEvent<ConnectResponse>().Subscribe(x =>
            {
                _satClientActor.Tell(new ConsultarStatusRequest());
            });

            // The status reply is the point where the emitter is treated as ready and the fiscal
            // journey is marked open.
            _eventPublisher.GetEvent<ConsultarStatusResponse>().Subscribe(x =>
            {
                InicializarEmissor();
                OnEmissorProntoEvent();
                OnAlterouEstadoJornadaFiscalEvent(true);
            });

            _eventPublisher.GetEvent<ErroCFeResponse>().Subscribe(x => OnErroAoTransmitirDocumentoFiscalEvent(x.Mensagem));

            // After a transmission failure, the document is reported as open again so the sale can
            // be retried.
            _eventPublisher.GetEvent<FalhaCFeResponse>().Subscribe(x =>
                                                 {
                                                     OnFalhaAoTransmitirDocumentoFiscalEvent(new FalhaAoTransmitirDocumentoFiscalEventArgs(x.Codigo, x.Mensagem));
                                                     OnDocumentoFiscalAbertoEvent();
                                                 });

            _eventPublisher.GetEvent<ErroCFeCancResponse>().Subscribe(x => DialogoFactory.MostrarDialogoConfirma(x.Mensagem, false));

            // Handles the reply to `Finalizar`, which carries the coupon as issued by the device.
            _eventPublisher.GetEvent<EnviarDadosVendaResponse>().Subscribe(x =>
            {
                UltimoCfeDto = x.CFe;
                // The `finally` block clears `CfeDto` and raises the finished event even if
                // printing throws, so the next sale starts clean. In that case the exception still
                // propagates and the e-mail step below does not run.
                try
                {
                    base.Imprimir(x.CFe);
                }
                finally
                {
                    CfeDto = null;
                    OnEmissorTerminouDocumentoFiscalEvent(UltimoCfeDto.NumeroExtrato);
                }

                // A customer e-mail is only sent when the coupon carries a customer document, and
                // it runs on a background task so the register is not held up.
                if (!string.IsNullOrEmpty(x.CFe.DocumentoCliente))
                {
                    System.Threading.Tasks.Task.Factory.StartNew(() => EnviarEmailCupomFiscalEletronico(x.CFe));
                }
            });

            // Handles a confirmed cancellation. It drops the last-issued coupon, then reprints the
            // cancelled coupon looked up by its access key, prints the cancellation coupon and
            // records the cancellation with the authorizing user.
            _eventPublisher.GetEvent<CancelarUltimaVendaResponse>().Subscribe(response =>
                                                           {
                                                               UltimoCfeDto = null;
                                                               try
                                                               {
                                                                   Imprimir(response.CFeCanc.ChaveAcessoCfeCancelado);
                                                                   base.Imprimir(response.CFeCanc);
                                                                   Cancelar(response.CFeCanc, response.UsuarioAutorizouCancelamento);
                                                               }
                                                               catch
                                                               {
                                                               }
                                                           });
        }

        /// <summary>
        /// Rebuilds a printable coupon from the stored electronic coupon movement whose access key
        /// matches, by projecting its saved XML into a `CFeDto`.
        /// </summary>
        private void Imprimir(string chaveAcesso)
        {
            MovimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorChaveAcesso(MovimentacaoSpecification.PorTipo<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.CupomFiscalEletronico>(), chaveAcesso))
                                      .ToDo<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.CupomFiscalEletronico>(cfe => base.Imprimir(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.CFeProjections.ProjectedAsCFeDto(cfe.XmlTexto)));
        }

        /// <summary>
        /// Lets the base class close the coupon first, so `CfeDto` is complete before it is sent to
        /// the actor with the flag set to true.
        /// </summary>
        public override void Finalizar(IEnumerable<IMensagemPromocional> mensagemPromocional)
        {
            OnEmissorAvisoEvent("Enviando dados da venda. Aguarde...");
            base.Finalizar(mensagemPromocional);
            _satClientActor.Tell(new EnviarDadosVendaRequest(CfeDto, true));
        }

        #region Implementação Interface IMFePontoVendaService

        /// <summary>
        /// Inicializa o Emissor de CFe
        /// </summary>
        public void Inicializar()
        {
            if (HelperObject.IsNull(_configuracaoMFe) || !_configuracaoMFe.MfeConfigurado)
            {
                OnEmissorEmErroEvent("MFE não configurado! Acesse Auxiliares/Configurações/Periférico/Emissor de MFE.");
            }
            // The first call creates the actor. Later calls reuse it and only request a fresh
            // status. Both paths run even after the not-configured error is raised.
            if (HelperObject.IsNull(_satClientActor))
            {
                _satClientActor = _actorSystem.Criar<MfeClientActor>();
            }
            else _satClientActor.Tell(new ConsultarStatusRequest());
        }

        public void SetarUltimoCfeDto(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.CFeDto cFeDto) { }

        #endregion

        /// <summary>
        /// Reads the PDV number from freshly loaded configuration rather than from the cached
        /// `_configuracaoMFe`.
        /// </summary>
        protected override int ObterNumeroCaixa()
        {
            return ConfiguracaoClientService.ObterConfiguracao().Mfe.NumeroPdv;
        }

        /// <summary>
        /// Base bookkeeping runs first. The device cancellation is then requested with a `CFeCanc`
        /// built from the access key and the authorizing user's name, and completes in the
        /// `CancelarUltimaVendaResponse` handler.
        /// </summary>
        protected override void CancelarVenda(string chaveAcesso, Autorizacao autorizacao)
        {
            base.CancelarVenda(chaveAcesso, autorizacao);
            _satClientActor.Tell(new CancelarUltimaVendaRequest(ObterCFeCancDto(chaveAcesso), autorizacao.NomeUsuario));
        }

        /// <summary>
        /// Once a pre-document movement is finalized, prints the exchange ticket and the customer
        /// values from one projected DTO.
        /// </summary>
        public override void EfetivouPreDocumentoFiscal(Movimentacao movimentacao)
        {
            var dto = MovimentacaoProjection.ProjectedAsDto(movimentacao);

            ImprimirTicketTroca(dto);
            ImprimirValoresCliente(dto);

            // The boleto check is marshalled onto the main thread, with the injected boleto proxy
            // service attached before checking.
            ThreadPrincipal.Executar(() => ImpressaoBoletoService.Init().ComBoletoProxyService(_boletoProxyService).VerificarImpressaoBoletos(dto));
        }

        public void LimparUltimoDocumentoEmitido() { UltimoCfeDto = null; }
        /// <summary>
        /// Raises the not-configured error when settings are missing or disabled, but still lets
        /// the base initialization run.
        /// </summary>
        public override void InicializarEmissor() { if (HelperObject.IsNull(_configuracaoMFe) || !_configuracaoMFe.MfeConfigurado) { OnEmissorEmErroEvent("MFE não configurado! Acesse Auxiliares/Configurações/Periférico/Emissor de MFE."); } base.InicializarEmissor(); }
    }
}
