/*
 * Handles failures while a SAT fiscal document is being transmitted from the payment totalization
 * panel. Load subscribes to the emissor service's transmission-failure event and replaces any
 * earlier subscription. The failure handler shows the error, then on the UI thread checks the
 * cancel permission and, if granted, resets all totalization state and navigation. The overridden
 * error handler takes the operator through checking the CF-e on the Sefaz-SP system. If the CF-e
 * is not authorized the sale is cancelled; if it is, a downloaded XML is loaded into the emissor
 * service and finalization completes.
 */
using System;
using System.Linq;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using System.Reactive.Disposables;
using Otus.Infraestrutura.Models;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Events;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelTotalizacaoSat : PainelTotalizacaoEmissorBaseValeDetalhado
    {
        /// <summary>
        /// Kept here for the permission check in the failure handler; the same instance is also
        /// passed to the base class.
        /// </summary>
        private readonly ISessaoService _sessaoService;
        /// <summary>
        /// Holds the subscriptions made in Load, so a later Load can drop them before subscribing
        /// again.
        /// </summary>
        private CompositeDisposable _events;

        /// <summary>
        /// Leaves all services unset, including _sessaoService; only the constructor below assigns
        /// them.
        /// </summary>
        public PainelTotalizacaoSat()
        {
        }

        public PainelTotalizacaoSat(ITefService tefService, SatService emissorService, ISessaoService sessaoService,
            IEventPublisher eventPublisher, Seletor<IPainel> seletorDireito,
            IImpressoraNaoFiscalService impressoraNaoFiscalService, Seletor<IPainel> seletorEsquerdo,
            IFarmaciaService farmaciaService, IConfiguracaoClientService configuracaoClientService,
            IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite, IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead,
            IMobileService mobileService)
            : base(
                tefService, emissorService, sessaoService, eventPublisher, seletorDireito, impressoraNaoFiscalService, seletorEsquerdo,
                farmaciaService, configuracaoClientService, valorSangriaRepositoryWrite, valorSangriaRepositoryRead,
                mobileService)
        {
            _sessaoService = sessaoService;
        }

        public override void Load()
        {
            // Disposing the previous bag first keeps a reloaded panel from running the failure
            // handler twice for one event.
            _events?.Dispose();
            _events = new CompositeDisposable
            {
                EmissorService.WhenFalhaAoTransmitirDocumentoFiscalEvent.Subscribe(ProcedimentoEmCasoDeFalhaAoTransmitirDocumentoFiscal)
            };

            base.Load();
        }

        /// <summary>
        /// The error dialog is shown on the calling thread, and only after that is the reset queued
        /// on the UI dispatcher.
        /// </summary>
        protected virtual void ProcedimentoEmCasoDeFalhaAoTransmitirDocumentoFiscal(FalhaAoTransmitirDocumentoFiscalEventArgs @event)
        {
            DialogoFactory.MostrarDialogoConfirma(
                "Erro ao transmitir documento" + Environment.NewLine + @event.Mensagem,
                horizontalAlignment: System.Windows.HorizontalAlignment.Center);
            System.Windows.Application.Current.Dispatcher.Invoke(() => {
                // A null result means permission was not granted; the handler then returns and the
                // sale stays as it is, still in totalization.
                var autorizacao = _sessaoService.VerificarPermissao<PontoDeVenda, PermitirCancelarDocumentoFiscal>();
                if (autorizacao == null)
                    return;

                try
                {
                    LoaderProcessoService.EsconderLoader();

                    // Attaches the authorization to the pending fiscal document, so the document
                    // records who allowed the cancellation.
                    Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal
                        .AdicionarAutorizacao(autorizacao);

                    // Cancels TEF and clears parcels, vouchers, discount, change and subtotal, so
                    // the next attempt starts from zero.
                    TefService.Cancelar();
                    LimparParcelas();
                    HabilitarPainel();
                    ContraVale = decimal.Zero;
                    ContraValePresente = null;
                    AcrescimoDesconto = null;
                    RestaTroco = string.Empty;
                    Subtotal = decimal.Zero;
                    IniciouFinalizacao = false;
                    PainelTitulo.ForcarLimparTitulo();
                    Lista.Limpar();
                    Seletor.Voltar();
                    // The left panel is rewound only while it shows the totalization panel.
                    if (!(SeletorEsquerdo.Painel is PainelEsquerdoTotalizacao))
                        return;

                    // The history is read before VoltarTudo clears it. If the quick menu was in
                    // it, the menu is selected again after the rewind.
                    var painelMenuRapidoCadastrado =
                        SeletorEsquerdo.Historico.Any(x => x is PainelMenuRapidoPontoDeVenda);

                    SeletorEsquerdo.VoltarTudo();

                    if (painelMenuRapidoCadastrado)
                        SeletorEsquerdo.Selecionar<PainelMenuRapidoPontoDeVenda>();
                }
                catch (Exception ex)
                {
                    // Steps that finished before the exception stay applied; only the message is
                    // shown.
                    DialogoFactory.MostrarDialogoConfirma(ex.Message, horizontalAlignment: System.Windows.HorizontalAlignment.Center);
                }
            });
        }

        /// <summary>
        /// First asks whether the CF-e was authorized. No cancels the sale. Yes asks for the XML
        /// file from the Sefaz-SP system and finishes the sale from it.
        /// </summary>
        protected override void ProcedimentoEmCasoDeErroAoTransmitirDocumentoFiscal(string @event)
        {
            DialogoFactory.MostrarDialogoConfirma(
                "Erro ao transmitir documento, consulte a existência do CF-e no Sistema de Gestão e Retaguarda do SAT-CF-e (Sefaz-SP) antes de prosseguir.",
                horizontalAlignment: System.Windows.HorizontalAlignment.Center);

            var resposta = DialogoFactory.MostrarDialogoSimNao(
                "O CF-e está autorizado no Sistema de Gestão e Retaguarda do SAT-CF-e (Sefaz-SP)?",
                horizontalAlignment: System.Windows.HorizontalAlignment.Center);
            if (resposta == System.Windows.MessageBoxResult.No)
            {
                DialogoFactory.MostrarDialogoConfirma("Uma nova tentativa de finalização poderá gerar um novo CF-e.",
                    horizontalAlignment: System.Windows.HorizontalAlignment.Center);
                // Cancelar runs through the dispatcher so it executes on the UI thread.
                System.Windows.Application.Current.Dispatcher.Invoke(Cancelar);
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma(
                    "Faça o download do XML no Sistema de Gestão e Retaguarda do SAT-CF-e (Sefaz-SP) e indique o mesmo na próxima etapa.",
                    horizontalAlignment: System.Windows.HorizontalAlignment.Center);

                // Single-file picker for XML, opened in the current working directory.
                var open = new Microsoft.Win32.OpenFileDialog {
                    InitialDirectory = System.IO.Directory.GetCurrentDirectory(),
                    Multiselect = false,
                    Filter = "XML | *.xml"
                };
                open.ShowDialog();
                // Keeps asking until a file is picked. If the operator confirms with Yes, the
                // method returns without cancelling or finishing, and the sale is left where it
                // was.
                while (string.IsNullOrWhiteSpace(open.FileName))
                {
                    var result = DialogoFactory.MostrarDialogoSimNao(
                        "Nenhum arquivo XML de CF-e foi indicado e esse procedimento não poderá ser realizado em outro momento. Continuar?",
                        horizontalAlignment: System.Windows.HorizontalAlignment.Center);
                    if (result == System.Windows.MessageBoxResult.Yes)
                        return;

                    open.ShowDialog();
                }

                try
                {
                    // Deserializes the file as a CFe, converts it with ToXml and projects it to a
                    // DTO. The DTO is stored as the last CF-e before finalization is completed.
                    var cfe = ((MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.CFe)HelperXml.Ler(open.FileName,
                        typeof(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.CFe))).ToXml();
                    var cfeDto = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.CFeProjections.ProjectedAsCFeDto(cfe);
                    EmissorService.SetarUltimoCfeDto(cfeDto);

                    TerminarFinalizacaoDocumentoFiscal();
                }
                catch (Exception)
                {
                    // The catch also covers TerminarFinalizacaoDocumentoFiscal, so an error there
                    // is also reported as an invalid XML.
                    DialogoFactory.MostrarDialogoConfirma("Arquivo XML de CF-e inválido.",
                        horizontalAlignment: System.Windows.HorizontalAlignment.Center);
                }
            }
        }
    }
}
