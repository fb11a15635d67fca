/*
 * Builds the point-of-sale administrative menu as a list of ItemMenu entries, each with a label, a
 * longer description and an action. Load clears the list, lets CriarCampos add the options, then
 * selects the first entry; Enter runs the selected entry's action. Which options appear depends on
 * whether a shift is open, the emitter's TipoMovimentacao, the business segment flags in
 * DadosSistema, user permissions and the pharmacy configuration. Most actions switch the
 * right-hand selector to another panel. Others call the TEF, emitter or pharmacy service directly,
 * or restart a Windows service. CriarCampos and the builders for opening and closing the shift,
 * supply, sangria and TEF are virtual, so a subclass can change those options while CriarCampos
 * keeps the order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Documents;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Reports;
using Otus.Modulo.PontoDeVendas.ViewModels.Forms;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Tef;
using MelriRa.Domain.Main.Verticais.Posto.Aggregates;
using MongoDB.Bson;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelMenuAdministrativo : PainelListaBase<PainelMenuAdministrativo, ItemMenu>, IItemMenuRibbon,
            ITitulo
    {
        /// <summary>
        /// The emitter's Tipo decides several options, and the service also checks the fiscal
        /// document and prints the encerrantes report.
        /// </summary>
        private readonly IEmissorService _emissorService;
        private readonly IFarmaciaService _farmaciaService;
        /// <summary>
        /// Set only by the constructor that receives an IEnvioPafEcfService; the other constructor
        /// leaves it null.
        /// </summary>
        protected readonly IEnvioPafEcfService EnvioPafEcfService;
        /// <summary>
        /// Used by the TEF option to run the TEF administrative routine.
        /// </summary>
        protected readonly ITefService TefService;

        public PainelMenuAdministrativo()
        {
        }

        public PainelMenuAdministrativo(ITefService tefService,
                                        IEmissorService emissorService,
                                        IEnvioPafEcfService envioPafEcfService,
                                        IFarmaciaService farmaciaService,
            Seletor<IPainel> seletorDireito)
            : base(seletorDireito)
        {
            TefService = tefService;
            _emissorService = emissorService;
            _farmaciaService = farmaciaService;
            EnvioPafEcfService = envioPafEcfService;
        }

        /// <summary>
        /// Same as the constructor above, except that EnvioPafEcfService stays null.
        /// </summary>
        public PainelMenuAdministrativo(ITefService tefService,
                                        IEmissorService emissorService,
                                        IFarmaciaService farmaciaService,
            Seletor<IPainel> seletorDireito)
            : base(seletorDireito)
        {
            TefService = tefService;
            _emissorService = emissorService;
            _farmaciaService = farmaciaService;
        }

        public String Titulo => "Menu administrativo";

        public override void EnterMethod()
        {
            // Enter does nothing without a selection, and an entry with no action is skipped.
            if (!Lista.PossuiItemSelecionado)
                return;
            Lista.ItemSelecionado.Acao?.Invoke();
        }

        public override void Load()
        {
            // Clearing first stops entries from being duplicated on each load, and rebuilding
            // means the options reflect shift and permission state at the moment the panel is
            // loaded.
            Lista.Limpar();
            CriarCampos();
            Lista.PosicionarNoPrimeiro();
        }

        protected virtual void CriarCampos()
        {
            // The open-shift option is added on every load, whether or not a shift is open. The
            // four shift-dependent options follow it only while DadosSistema.TurnoAberto is true.
            CriarOpcaoAbrirTurno();
            if (DadosSistema.TurnoAberto)
            {
                AdicionarOpcaoFecharTurno();
                AdicionarOpcaoSuprimento();
                AdicionarOpcaoSangria();
                AdicionarOpcaoTef();
            }
            // For an Exchange emitter, neither the totalization nor the encerrantes options
            // appear. The two encerrantes options also require a fuel station.
            if (_emissorService.Tipo != TipoMovimentacao.Exchange)
            {
                AdicionarOpcaoTotalizacaoPorEspecie();
                if (DadosSistema.IsPostoCombustivel)
                {
                    AdicionarOpcaoEncerrantes();
                    AdicionarOpcaoEncerrantesPeriodo();
                }
            }
            // The pharmacy configuration is read once per load and shared by the e-Pharma and sync
            // checks.
            ConfiguracaoFarmacia configuracaoFarmacia = DadosSistema.ObterConfiguracaoFarmacia();
            AdicionarOpcaoEPharma(configuracaoFarmacia);
            AdicionarOpcaoSincronizar(configuracaoFarmacia);
            AdicionarOpcaoReimprimirFechamentosTurno();
            AdicionarOpcaoImprimirConferenciaFechamentosTurno();
            AdicionarOpcaoForcarCarga();
            AdicionarOpcaoHabilitarShipay();
            AdicionarOpcaoEstornarMesaContaCredito();
            AdicionarOpcaoGestaoAbastecimento();
            // This option exists only for the NFCe emitter type and always ends up last in the
            // list.
            if (_emissorService.Tipo == TipoMovimentacao.NFCe)
                AdicionarOpcaoTransmitirRejeitadas();
        }

        protected virtual void CriarOpcaoAbrirTurno()
        {
            Lista.Adicionar(ItemMenu.Criar()
                                    .ComDescricao("Abrir turno")
                                    .ComDescricaoDetalhada("Executar a abertura do turno")
                                    .ComAcao(() => { Seletor.Selecionar<PainelAberturaTurno>(); })
                                    .Build());
        }

        protected virtual void AdicionarOpcaoFecharTurno()
        {
            Lista.Adicionar(ItemMenu.Criar()
                                    .ComDescricao("Fechar turno")
                                    .ComDescricaoDetalhada("Executar o fechamento do turno")
                                    .ComAcao(() => { Seletor.Selecionar<PainelFechamentoTurno>(); })
                                    .Build());
        }

        protected virtual void AdicionarOpcaoSuprimento()
        {
            Lista.Adicionar(ItemMenu.Criar()
                                    .ComDescricao("Suprimento")
                                    .ComDescricaoDetalhada("Registrar um suprimento")
                                    .ComAcao(() => { Seletor.Selecionar<PainelSuprimento>(); })
                                    .Build());
        }

        protected virtual void AdicionarOpcaoSangria()
        {
            Lista.Adicionar(ItemMenu.Criar()
                                    .ComDescricao("Sangria")
                                    .ComDescricaoDetalhada("Registrar uma sangria")
                                    .ComAcao(RegistrarSangria)
                                    .Build());
        }

        protected void RegistrarSangria()
        {
            // The warning does not change the flow: after the dialog, the sangria panel opens
            // whether or not the fiscal document was closed.
            if (!_emissorService.VerificarDocumentoFiscalFechado())
                DialogoFactory.MostrarDialogoConfirma($"Verifique o emissor do documento fiscal!",
                                                      false,
                                                      HorizontalAlignment.Center);
            Seletor.Selecionar<PainelSangria>();
        }

        protected virtual void AdicionarOpcaoTef()
        {
            // Calls the TEF administrative routine directly on the calling thread instead of
            // opening a panel.
            Lista.Adicionar(ItemMenu.Criar()
                                    .ComDescricao("TEF")
                                    .ComDescricaoDetalhada("Executar rotinas do TEF")
                                    .ComAcao(() => { TefService.Adm(); })
                                    .Build());
        }

        protected void AdicionarOpcaoTotalizacaoPorEspecie()
        {
            // Added only when the user has the PontoDeVenda permission for printing the
            // totalization by species.
            if (DadosSistema.VerificarPermissao<PontoDeVenda, PermitirImpressaoTotalizacaoPorEspeciePontoDeVenda>())
            {
                Lista.Adicionar(ItemMenu.Criar()
                                        .ComDescricao("Totalização por espécie")
                                        .ComDescricaoDetalhada("Visualizar/Imprimir totalização por espécie")
                                        .ComAcao(() => { Seletor.Selecionar<PainelTotalizacaoPorEspecie>(); })
                                        .Build());
            }
        }

        private void AdicionarOpcaoEncerrantes()
        {
            // Prints through the emitter service at once, with no panel and no period selection.
            Lista.Adicionar(ItemMenu.Criar()
                                    .ComDescricao("Relatório de encerrantes")
                                    .ComDescricaoDetalhada("Imprimir controle de encerrantes")
                                    .ComAcao(() => { _emissorService.ImprimirRelatorioGerencialEncerrantes(); })
                                    .Build());
        }

        private void AdicionarOpcaoEncerrantesPeriodo()
        {
            Lista.Adicionar(ItemMenu.Criar()
                                    .ComDescricao("Relatório de encerrantes por período")
                                    .ComDescricaoDetalhada("Imprimir controle de encerrantes por período")
                                    .ComAcao(() => { Seletor.Selecionar<PainelRelatorioEncerrantesPorPeriodo>(); })
                                    .Build());
        }

        protected void AdicionarOpcaoEPharma(ConfiguracaoFarmacia configuracaoFarmacia)
        {
            // Requires both the pharmacy segment and e-Pharma to be enabled in the pharmacy
            // configuration.
            if (DadosSistema.IsFarmacia
                && configuracaoFarmacia.UtilizarEPharma)
            {
                Lista.Adicionar(ItemMenu.Criar()
                                        .ComDescricao("Fechamento e-Pharma")
                                        .ComDescricaoDetalhada("Executar 'Fechamento' e-Pharma")
                                        .ComAcao(ExecutarFechamentoEPharma)
                                        .Build());
            }
        }

        private void ExecutarFechamentoEPharma()
        {
            // The loader is shown, and the closing runs on a thread-pool thread so the UI stays
            // responsive. The continuation is scheduled on the synchronization context captured
            // here, so hiding the loader and showing dialogs happen on the UI thread. A faulted
            // task shows its exception and returns before reading Result, which would rethrow.
            // Otherwise the returned string is shown in a dialog.
            LoaderProcessoService.MostrarLoader("Processando...");

            Task.Run(() => _farmaciaService.Fechar(TipoPbm.EPharma))
                .ContinueWith(task =>
                                  {
                                      LoaderProcessoService.EsconderLoader();
                                      if (task.IsFaulted)
                                      {
                                          task.Exception.ShowLastException("");
                                          return;
                                      }
                                      DialogoFactory.MostrarDialogoConfirma(task.Result,
                                          false,
                                          HorizontalAlignment.Center);
                                  },
                              CancellationToken.None,
                              TaskContinuationOptions.None,
                              TaskScheduler.FromCurrentSynchronizationContext());
        }

        protected void AdicionarOpcaoSincronizar(ConfiguracaoFarmacia configuracaoFarmacia)
        {
            // Sync appears for the Exchange, NFCeSAT, NFCe and NFSCe emitter types. It also
            // appears for any pharmacy that uses at least one of e-Pharma, VidaLink or Portal
            // Drogaria.
            if (_emissorService.Tipo == TipoMovimentacao.Exchange
                || _emissorService.Tipo == TipoMovimentacao.NFCeSAT
                || _emissorService.Tipo == TipoMovimentacao.NFCe
                || _emissorService.Tipo == TipoMovimentacao.NFSCe
                || (DadosSistema.IsFarmacia
                    && (configuracaoFarmacia.UtilizarEPharma
                        || configuracaoFarmacia.UtilizarVidaLink
                        || configuracaoFarmacia.UtilizarPortalDrogaria)))
            {
                Lista.Adicionar(ItemMenu.Criar()
                                        .ComDescricao("Sincronizar")
                                        .ComDescricaoDetalhada("Sincronizar registros do PDV com o servidor")
                                        .ComAcao(() => { Seletor.Selecionar<PainelSincronizar>(); })
                                        .Build());
            }
        }

        protected void AdicionarOpcaoReimprimirFechamentosTurno()
        {
            // Unlike the summary printout below, this option needs the reprint permission.
            if (DadosSistema.VerificarPermissao<PontoDeVenda, PermitirReimprimirFechamentoTurnoPontoDeVenda>())
            {
                Lista.Adicionar(ItemMenu.Criar()
                            .ComDescricao("Reimprimir fechamentos de turnos")
                            .ComDescricaoDetalhada("Reimprimir fechamentos de turnos")
                            .ComAcao(() => { Seletor.Selecionar<PainelReimpressaoFechamentoTurno>(); })
                            .Build());
            }
        }

        protected void AdicionarOpcaoImprimirConferenciaFechamentosTurno()
        {
            Lista.Adicionar(ItemMenu.Criar()
                .ComDescricao("Imprimir resumo de fechamento de turno")
                .ComDescricaoDetalhada("Imprimir resumo sintético de fechamento de turno")
                .ComAcao(() => { Seletor.Selecionar<PainelImpressaoResumoFechamentoTurno>(); })
                .Build());
        }

        protected void AdicionarOpcaoForcarCarga()
        {
            // Restarts the Windows service with this name, using the default 10-second budget.
            Lista.Adicionar(ItemMenu.Criar()
                                    .ComDescricao("Forçar carga de dados do servidor")
                                    .ComDescricaoDetalhada("Reiniciar sincronizador")
                                    .ComAcao(() => { RestartService("SincronizadorZenrizo"); })
                                    .Build());
        }

        /// <summary>
        /// If the service is not stopped, it is stopped, then started with whatever time is left
        /// from the budget. For example, with 10000 ms, a stop that takes 3000 ms leaves 7000 ms to
        /// reach Running. An already stopped service is only started, with no wait. Any exception
        /// ends in the failure dialog, including a missing service, denied access or a
        /// WaitForStatus timeout.
        /// </summary>
        public static void RestartService(string serviceName, int timeoutMilliseconds = 10000)
        {
            try
            {
                var service = new ServiceController(serviceName);
                int millisec1 = Environment.TickCount;
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                // Refresh reloads the status so the check below does not rely on a cached value.
                service.Refresh();
                if (service.Status != ServiceControllerStatus.Stopped)
                {

                    service.Stop();

                    service.WaitForStatus(ServiceControllerStatus.Stopped,
                        timeout);

                    // count the rest of the timeout
                    int millisec2 = Environment.TickCount;
                    // Environment.TickCount counts milliseconds, so the difference is the time
                    // already spent stopping.
                    timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds - (millisec2 - millisec1));

                    service.Start();

                    service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                }
                else
                {
                    // No wait here, so the success dialog can appear before the service is
                    // actually running.
                    service.Start();
                }

                DialogoFactory.MostrarDialogoConfirma($"Processo concluído. Verifique se os dados foram atualizados!",
                    false,
                    HorizontalAlignment.Center);
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma($"Não foi possível reiniciar o sincronizador",
                    false,
                    HorizontalAlignment.Center);
            }
        }

        protected void AdicionarOpcaoHabilitarShipay()
        {
            Lista.Adicionar(ItemMenu.Criar()
                                    .ComDescricao("Habilitar integração Shipay")
                                    .ComDescricaoDetalhada("Habilitar este PDV para receber em carteiras digitais via Shipay")
                                    .ComAcao(() => { Seletor.Selecionar<PainelHabilitarShipay>(); })
                                    .Build());
        }

        protected void AdicionarOpcaoEstornarMesaContaCredito()
        {
            // Only for restaurant or hotel setups. The labels insert DadosSistema.TipoRestaurante
            // as text.
            if (DadosSistema.IsRestauranteOuHotel)
            {
                Lista.Adicionar(ItemMenu.Criar()
                                    .ComDescricao($"Estornar crédito da {DadosSistema.TipoRestaurante}")
                                    .ComDescricaoDetalhada($"Recuperar crédito da {DadosSistema.TipoRestaurante}")
                                    .ComAcao(() =>
                                    {
                                        // The permission is checked when the option is chosen, not
                                        // when the menu is built. A null result stops the action
                                        // without opening the panel.
                                        var permissao = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<PontoDeVenda, PermitirEstornarCreditoMesaConta>();
                                        if (permissao == null)
                                            return;
                                        Seletor.Selecionar<PainelEstornarMesaContaCredito>();
                                    })
                                    .Build());
                                    
            }
        }

        protected void AdicionarOpcaoGestaoAbastecimento()
        {
            // Shown only while a support user is logged in.
            if (DadosSistema.UsuarioSuporteLogado)
            {
                Lista.Adicionar(ItemMenu.Criar()
                                    .ComDescricao("Gestão de abastecimentos")
                                    .ComDescricaoDetalhada("Tornar abastecimento pendente")
                                    .ComAcao(() => { Seletor.Selecionar<PainelGestaoAbastecimento>(); })
                                    .Build());
            }
        }

        protected void AdicionarOpcaoTransmitirRejeitadas()
        {
            Lista.Adicionar(ItemMenu.Criar()
                                    .ComDescricao("Transmitir NFC-es rejeitadas")
                                    .ComDescricaoDetalhada("Transmitir NFC-es rejeitadas (Exceto rejeitadas por duplicidade)")
                                    .ComAcao(() => { Seletor.Selecionar<PainelSincronizarRejeitadas>(); })
                                    .Build());
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        /// <summary>
        /// A new list is built on every read. These are the shortcut hints for this panel.
        /// </summary>
        public IReadOnlyCollection<String> Atalhos => new List<String>
                                                          {
                                                              "[ Enter ] Confirmar",
                                                              "[ Esc ] Sair"
                                                          };

        /// <summary>
        /// The ribbon item's key gesture is F12.
        /// </summary>
        public KeyGestureCustom Key => new KeyGestureControl(System.Windows.Input.Key.F12);

        /// <summary>
        /// The tooltip reuses the panel title.
        /// </summary>
        public string ToolTip => Titulo;
    }
}
