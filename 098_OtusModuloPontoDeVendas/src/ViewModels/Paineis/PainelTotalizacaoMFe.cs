/*
 * Shows MFe transmission failures from the emitter to the user and lets an authorized user abandon
 * the sale. Load subscribes to the emitter's failed-transmission event before calling the base
 * Load. The handler shows the error and then, on the UI thread, asks for cancel permission. With
 * permission granted, it attaches the authorization to the pre-document, cancels TEF, clears
 * totals and returns the panel stacks to their starting state.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using Zenrizo.D3.Infrastructure.Module.PontoDeVenda.ViewModels.ItensPagamentos;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelTotalizacaoMFe : PainelTotalizacaoEmissorBaseValeDetalhado
    {
        private readonly ISessaoService _sessaoService;
        /// <summary>
        /// Holds the event subscription; it is disposed and rebuilt on every Load so repeated loads
        /// don't stack handlers.
        /// </summary>
        private CompositeDisposable _events;

        public PainelTotalizacaoMFe() { }

        public PainelTotalizacaoMFe(ITefService tefService, MFePontoVendaService emissorService, ISessaoService sessaoService, 
            IEventPublisher eventPublisher, Seletor<IPainel> seletorDireito, 
            IImpressoraNaoFiscalService impressoraNaoFiscalService, Seletor<IPainel> seletorEsquerdo, 
            IFarmaciaService farmaciaService, IConfiguracaoClientService configuracaoClientService, 
            IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite, IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead,
            IMobileService mobileService) 
            : base(tefService, emissorService, sessaoService, eventPublisher, seletorDireito, 
                impressoraNaoFiscalService, seletorEsquerdo, farmaciaService, configuracaoClientService, valorSangriaRepositoryWrite,
                valorSangriaRepositoryRead, mobileService)
        {
            _sessaoService = sessaoService;
        }

        public override void Load()
        {
            // Null on the first Load, hence the null-conditional.
            _events?.Dispose();

            _events = new CompositeDisposable
            {
                EmissorService.WhenFalhaAoTransmitirDocumentoFiscalEvent.Subscribe(ProcedimentoEmCasoDeFalhaAoTransmitirDocumentoFiscal)
            };

            // The subscription is in place before the base Load runs.
            base.Load();
        }

        protected virtual void ProcedimentoEmCasoDeFalhaAoTransmitirDocumentoFiscal(FalhaAoTransmitirDocumentoFiscalEventArgs @event)
        {
            // The error dialog is shown on the thread that raised the event, before any permission
            // check.
            DialogoFactory.MostrarDialogoConfirma("Erro ao transmitir documento" + Environment.NewLine + @event.Mensagem, false,
                HorizontalAlignment.Center);

            // Invoke runs the block synchronously on the UI thread, so the permission prompt and
            // panel changes happen there.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // A null authorization means no permission was granted. The method then leaves the
                // panel and sale untouched.
                var autorizacao = _sessaoService.VerificarPermissao<PontoDeVenda, PermitirCancelarDocumentoFiscal>();
                if (autorizacao == null) return;

                try
                {

                    LoaderProcessoService.EsconderLoader();

                    // The authorization is recorded on the pre-document before TEF is cancelled
                    // and the values are cleared.
                    Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.AdicionarAutorizacao(autorizacao);
                    TefService.Cancelar();
                    LimparParcelas();
                    HabilitarPainel();
                    // Resets contra-vale, discount, change text and subtotal so the panel starts
                    // from zero for the next sale.
                    ContraVale = 0m;
                    ContraValePresente = null;
                    AcrescimoDesconto = null;
                    RestaTroco = string.Empty;
                    Subtotal = 0m;
                    IniciouFinalizacao = false;
                    PainelTitulo.ForcarLimparTitulo();
                    Lista.Limpar();
                    Seletor.Voltar();

                    // Same left-side restore as in the base class's Cancelar: rewind everything,
                    // then reopen the quick menu if it was in the history.
                    if (!(SeletorEsquerdo.Painel is PainelEsquerdoTotalizacao)) return;

                    var painelMenuRapidoAtivoEmHistorico = SeletorEsquerdo.Historico.Any(x => x is PainelMenuRapidoPontoDeVenda);
                    SeletorEsquerdo.VoltarTudo();
                    if (painelMenuRapidoAtivoEmHistorico)
                        SeletorEsquerdo.Selecionar<PainelMenuRapidoPontoDeVenda>();
                }
                catch (Exception e)
                {
                    // Any exception in the sequence is shown as a dialog. Steps already done
                    // before the failure are not undone.
                    DialogoFactory.MostrarDialogoConfirma(e.Message, false, HorizontalAlignment.Center);
                }
            });
        }
    }
}
