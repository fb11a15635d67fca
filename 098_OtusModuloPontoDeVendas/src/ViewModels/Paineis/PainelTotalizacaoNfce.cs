/*
 * Finalizes NFC-e sales and tracks whether a transmission is in flight with _transmitindo. The
 * flag is set when FinalizarDocumentoFiscalEmissor hands the document off. The emitter's finished
 * or error events, or ReiniciarVariaveis, clear it again. While it is set, the Pode* guards block
 * going back and opening the observation, consumer and agreement panels. EfetivarNfce copies
 * installments, payments, promotional text, adjustments and cashback onto the pre-document before
 * calling Efetivar. If transmission fails on a document with a fuel item, the panel checks whether
 * the fueling is still pending; if so, it closes the sale locally and directs the operator to F9.
 * Other errors go to the base handler.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using Zenrizo.D3.Infrastructure.Module.PontoDeVenda.ViewModels.ItensPagamentos;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelTotalizacaoNfce : PainelTotalizacaoEmissorBaseValeDetalhado
    {
        private CompositeDisposable _events;
        /// <summary>
        /// True from the moment the document is sent to the emitter until the emitter reports
        /// finish or error, or the variables are reset.
        /// </summary>
        private bool _transmitindo;
        /// <summary>
        /// Taken from EmissorService in Load; also used by the error handler to query pending fuel
        /// movements.
        /// </summary>
        private INfceService _nfceService;


        public PainelTotalizacaoNfce() { }

        public PainelTotalizacaoNfce(ITefService tefService, NfceService emissorService, ISessaoService sessaoService, IEventPublisher eventPublisher,
            Seletor<IPainel> seletorDireito, IImpressoraNaoFiscalService impressoraNaoFiscalService, Seletor<IPainel> seletorEsquerdo,
            IFarmaciaService farmaciaService, IConfiguracaoClientService configuracaoClientService, IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite,
            IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead, IMobileService mobileService)
            : base(tefService, emissorService, sessaoService, eventPublisher, seletorDireito, impressoraNaoFiscalService, seletorEsquerdo, farmaciaService,
            configuracaoClientService, valorSangriaRepositoryWrite, valorSangriaRepositoryRead, mobileService)
        {
        }

        public override void Load()
        {
            // Re-read on each Load because EmissorService is the source of the NFC-e events below.
            _nfceService = EmissorService as INfceService;

            _events?.Dispose();
            // The finished and error events clear the transmitting flag. The cancel-finalization
            // event runs this panel's inherited Cancelar.
            _events = new CompositeDisposable
            {
                _nfceService.WhenEmissorTerminouDocumentoFiscalEvent.Subscribe(x => _transmitindo = false),
                _nfceService.WhenErroAoTransmitirDocumentoFiscalEvent.Subscribe(x => _transmitindo = false),
                _nfceService.WhenCancelarFinalizacaoEvent.Subscribe(x => Cancelar())
            };
            base.Load();
        }

        protected override void ReiniciarVariaveis()
        {
            // Cleared before the base reset so the guards reopen together with the rest of the
            // state.
            _transmitindo = false;
            base.ReiniciarVariaveis();
        }

        protected override void FinalizarDocumentoFiscalEmissor()
        {
            // The base step runs first. The flag is then raised before EfetivarNfce, so the guards
            // are already closed while the document is being sent.
            base.FinalizarDocumentoFiscalEmissor();
            _transmitindo = true;
            EfetivarNfce();
        }

        private void EfetivarNfce()
        {
            // All values are written to the pre-document held by PainelDocumentoFiscal; Efetivar
            // is called only after every setter.
            var preDocumentoFiscal = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal;

            // ToList and ToArray pass copies of the current installments and payment items rather
            // than the live collections.
            preDocumentoFiscal.SetarParcelas(Parcelas.ToList());
            preDocumentoFiscal.SetarPagamentos(ContraVale, Lista.Itens.ToArray());
            PreencherObservacaoComMensagemPromocional(preDocumentoFiscal);
            preDocumentoFiscal.SetarAcrescimoDesconto(AcrescimoDesconto);
            preDocumentoFiscal.SetarUtilizouCashback(UtilizouCashback, ValorCashbackUtilizado);
            // Efetivar receives the emitter's Tipo and is the last call, after every value is set.
            preDocumentoFiscal.Efetivar(EmissorService.Tipo);
        }

        protected override void TerminarFinalizacaoDocumentoFiscal()
        {
            // Both finalization flags are cleared before the document panel finishes the document.
            IniciouFinalizacao = false;
            IniciouRecebimentoDeValores = false;
            Seletor.Get<IPainelDocumentoFiscal>().FinalizarDocumentoFiscal();
            // Shows the change with two decimals, for example a Troco of 3.5 becomes "TROCO: 3.50"
            // in the culture's number format.
            PainelTitulo.AlterarTituloTimer(string.Format("TROCO: {0:n2}", Troco), 30);
            ReiniciarVariaveis();
            LimparParcelas();

            // Going back comes before ControlarFoco so focus lands on the document panel's
            // information area.
            Seletor.Voltar();
            Seletor.Get<PainelDocumentoFiscal>().Informacao.ControlarFoco();

            // Optionally opens the table/bill import right after finishing, when DadosSistema
            // allows it.
            if (DadosSistema.PodeAbrirImportacaoMesaContaAoFinalizarDocumentoFiscal())
                Seletor.Selecionar<PainelImportarMesaConta>();
        }

        public override bool PodeVoltar()
        {
            // Going back is refused while a transmission is in flight; the four guards below apply
            // the same rule.
            return base.PodeVoltar() && !_transmitindo;
        }

        protected override bool PodeAbrirPainelObservacao()
        {
            return base.PodeAbrirPainelObservacao() && !_transmitindo;
        }

        protected override bool PodeAbrirBuscaConsumidor()
        {
            return base.PodeAbrirBuscaConsumidor() && !_transmitindo;
        }

        protected override bool PodeAbrirIndicaConsumidor()
        {
            return base.PodeAbrirIndicaConsumidor() && !_transmitindo;
        }

        protected override bool PodeAbrirBuscaConvenio()
        {
            return base.PodeAbrirBuscaConvenio() && !_transmitindo;
        }

        protected override void ProcedimentoEmCasoDeErroAoTransmitirDocumentoFiscal(string @event)
        {
            var preDocumentoFiscal = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal;
            // The special path applies only when the pre-document exists and has at least one fuel
            // item; otherwise the base handler runs directly.
            if (preDocumentoFiscal.IsNotNull() &&
                preDocumentoFiscal.Itens.OfType<ItemDocumentoFiscalCombustivel>().Any())
            {
                // The loader is shown on the main thread, and the pending-fueling check runs in
                // the DormirSync callback with 5000.
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.MostrarLoader("Processando...");
                });
                DormirSync(5000, () =>
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);

                    // Only the first fuel item's Abastecimento is checked.
                    var itemDocumentoFiscal = preDocumentoFiscal.Itens.OfType<ItemDocumentoFiscalCombustivel>().FirstOrDefault();
                    bool possuiAbastecimento = false;
                    try
                    {
                        if (itemDocumentoFiscal.IsNotNull())
                        {
                            // Asks the NFC-e service whether a waiting movement exists for this
                            // fueling.
                            possuiAbastecimento = _nfceService.VerificarExistenciaMovimentacaoAguardandoComAbastecimento(itemDocumentoFiscal.Abastecimento.Id);
                        }
                    }
                    catch(Exception )
                    {
                        // A failed check counts as a linked fueling, so the sale is closed locally
                        // rather than retried through the base handler.
                        possuiAbastecimento = true;
                    }
                    
                    // With a linked fueling, the operator is told to transmit through F9 and the
                    // sale is closed on this panel.
                    if (possuiAbastecimento)
                    {
                        DialogoFactory.MostrarDialogoConfirma("Erro ao transmitir documento, como a NFC-e possui abastecimento vinculado, a mesma deve ser transmitida através da opção 'F9 - Abrir NFC-e'",
                            false,
                            HorizontalAlignment.Center);

                        ThreadPrincipal.Executar(() =>
                        {
                            // On the main thread: clears promotional messages, finishes the
                            // document, clears the title and resets variables before going back.
                            Seletor.Get<PainelTotalizacaoBase>()?.LimparMensagensPromocionais();
                            Seletor.Get<IPainelDocumentoFiscal>().FinalizarDocumentoFiscal();

                            PainelTitulo.ForcarLimparTitulo();
                            ReiniciarVariaveis();
                            
                            Seletor.Voltar();
                        });
                    }
                    else
                    {
                        // No linked fueling was found, so the normal error handling applies.
                        base.ProcedimentoEmCasoDeErroAoTransmitirDocumentoFiscal(@event);
                    }
                });

                return;
            }

            // Reached when there is no pre-document or it has no fuel item.
            base.ProcedimentoEmCasoDeErroAoTransmitirDocumentoFiscal(@event);
        }
    }
}
