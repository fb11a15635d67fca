/*
 * Builds the fiscal-receipt administrative menu on top of the base administrative menu and runs
 * the fiscal operations behind its items: opening the fiscal day, issuing the Z reduction and
 * recovering Z reduction data. Before a Z reduction it checks that the service is online,
 * validates the certificate when required and asks for confirmation. At fuel stations it then
 * collects dispenses from the left station panel, subscribes to a nozzle-communication response
 * and publishes a request, and only that response handler starts the emission. Long work goes
 * through ExecutarProcesso, which shows a loader, runs the action on a background task and then,
 * on the captured context, hides the loader, reports faults, navigates back and runs an optional
 * follow-up.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    using Akka.Actor;
    using MelriRa.Application.Main.Dto;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Enum;
    using MelriRa.Infrastructure.Crosscutting.Event;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Tef.Enums;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using Otus.Infraestrutura;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.Models;
    using Otus.Modulo.PontoDeVendas.Entidades;
    using Otus.Modulo.PontoDeVendas.Interfaces;
    using Otus.Modulo.PontoDeVendas.Models;
    using System;
    using System.Linq;
    using System.Windows;
    using DadosSistema = Otus.Infraestrutura.Models.DadosSistema;

    public class PainelMenuAdministrativoCupomFiscal : PainelMenuAdministrativo
    {
        private readonly IEcfService _ecfService;
        private readonly IEventPublisher _eventPublisher;
        private readonly IWService _service;
        private readonly Seletor<IPainel> _seletorEsquerdo;

        /// <summary>
        /// Subscription to the nozzle-communication response; the handler disposes it itself, so
        /// each published request leads to at most one emission.
        /// </summary>
        private IDisposable _bicosSemComunicacaoDispose;

        /// <summary>
        /// Leaves every injected service unset; the menu actions rely on the other constructor.
        /// </summary>
        public PainelMenuAdministrativoCupomFiscal()
        { }

        public PainelMenuAdministrativoCupomFiscal(
            IEcfService emissorService,
            IEventPublisher eventPublisher,
            ITefService tefService,
            IWService service,
            IEnvioPafEcfService envioPafEcfService,
            IFarmaciaService farmaciaService,
            Seletor<IPainel> seletorEsquerdo,
            Seletor<IPainel> seletorDireito)
            : base(tefService, emissorService, envioPafEcfService, farmaciaService, seletorDireito)
        {
            _ecfService = emissorService;
            _eventPublisher = eventPublisher;
            _service = service;
            _seletorEsquerdo = seletorEsquerdo;
        }

        public override void Load()
        {
            // Base loading comes first, then the item list is rebuilt and the cursor placed on its
            // first entry.
            base.Load();

            CriarCampos();
            Lista.PosicionarNoPrimeiro();
        }

        protected override void CriarCampos()
        {
            // Clearing first keeps repeated loads from duplicating items; the base class items are
            // added before the fiscal ones.
            Lista.Limpar();

            base.CriarCampos();

            Lista.Adicionar(ItemMenu.Criar()
                .ComDescricao("Abrir jornada fiscal")
                .ComDescricaoDetalhada("Executar a abertura da jornada fiscal")
                .ComAcao(AbrirJornadaFiscal)
                .Build());

            Lista.Adicionar(ItemMenu.Criar()
                .ComDescricao("Alíquotas")
                .ComDescricaoDetalhada("Visualizar/Cadastrar alíquotas")
                .ComAcao(() => Seletor.Selecionar<PainelAliquota>())
                .Build());

            Lista.Adicionar(ItemMenu.Criar()
                .ComDescricao("Espécies")
                .ComDescricaoDetalhada("Visualizar/Cadastrar espécies")
                .ComAcao(() => Seletor.Selecionar<PainelEspecie>())
                .Build());

            Lista.Adicionar(ItemMenu.Criar()
                .ComDescricao("Totalizadores não fiscais")
                .ComDescricaoDetalhada("Visualizar/Cadastrar totalizadores não fiscais")
                .ComAcao(() => Seletor.Selecionar<PainelTotalizadorNaoFiscal>())
                .Build());

            Lista.Adicionar(ItemMenu.Criar()
                .ComDescricao("Relatórios gerenciais")
                .ComDescricaoDetalhada("Visualizar/Cadastrar relatórios gerenciais")
                .ComAcao(() => Seletor.Selecionar<PainelRelatorioGerencial>())
                .Build());

            Lista.Adicionar(ItemMenu.Criar()
                .ComDescricao("Redução Z")
                .ComDescricaoDetalhada("Emitir redução Z")
                .ComAcao(EmitirReducaoZ)
                .Build());

            Lista.Adicionar(ItemMenu.Criar()
                .ComDescricao("Mapa resumo")
                .ComDescricaoDetalhada("Visualizar/Imprimir mapa resumo")
                .ComAcao(() => Seletor.Selecionar<PainelMapaResumo>())
                .Build());

            Lista.Adicionar(ItemMenu.Criar()
                .ComDescricao("Recuperar RZ")
                .ComDescricaoDetalhada("Recuperar/Atualizar dados redução Z")
                .ComAcao(RecuperarDadosReducaoZ)
                .Build());
        }

        private void EmitirReducaoZ()
        {
            // Aborts before any dialog when the service reports it is offline.
            if (!_service.OnlineMsg())
                return;

            // The certificate is checked only when the LVIII flag is set; a validation failure
            // shows its message and cancels the emission.
            if (DadosSistema.DeveGerarBlocoXRequisitoLVIII)
            {
                try
                {
                    EnvioPafEcfService.ValidarCertificado();
                }
                catch (Exception ex)
                {
                    DialogoFactory.MostrarDialogoConfirma(
                        $"Para atender ao requisito LVIII (Arquivo com Informações da Redução Z do PAF-ECF), é necessário indicar um certificado digital válido. Acesse o Servidor e verifique. \n\nResultado da validação do certificado:\n\n {ex.Message}");
                    return;
                }
            }

            // The prompt changes with the pending state: with no Z reduction pending, the user is
            // warned that the ECF will be blocked for the current date.
            if (DialogoFactory.MostrarDialogoSimNao(_ecfService.VerificarReducaoZPendente()
                    ? "Confirma emissão da Redução Z?"
                    : "Esse procedimento irá impedir o uso do ECF na data atual. Confirma emissão da Redução Z?") !=
                MessageBoxResult.Yes)
                return;

            // Fuel stations take a separate path that gathers dispenses and nozzle data before
            // emitting.
            if (DadosSistema.IsPostoCombustivel)
            {
                EmitirReducaoZPosto();
                return;
            }

            ExecutarProcesso("Emitindo redução Z", _ecfService.EmitirReducaoZ);
        }

        private void EmitirReducaoZPosto()
        {
            // Stops when the station panel reports no communication with the station service.
            if (!_seletorEsquerdo.Get<PainelEsquerdoPosto>().ComunicandoPostoService())
                return;

            // A pending Z reduction skips the month-end stock check and goes straight to
            // processing.
            if (!_ecfService.VerificarReducaoZPendente())
            {
                VerificarEstoqueFisicoCombustiveisUltimoDiaMes();
                return;
            }

            ProcessarReducaoZPosto();
        }

        private void VerificarEstoqueFisicoCombustiveisUltimoDiaMes()
        {
            // Only on the last day of the movement month is physical fuel stock checked first,
            // with ProcessarReducaoZPosto passed as the continuation to run afterwards.
            if (!VerificarUltimoDiaMes())
            {
                ProcessarReducaoZPosto();
                return;
            }

            _seletorEsquerdo.Get<PainelEsquerdoPosto>().VerificarEstoqueFisicoCombustiveis(_ecfService.RetornarDataMovimento(), ProcessarReducaoZPosto);
        }

        /// <summary>
        /// Compares the movement date's day with its month length: day 30 of a 30-day month gives
        /// true, day 30 of a 31-day month gives false.
        /// </summary>
        private bool VerificarUltimoDiaMes()
        {
            return DateTime.DaysInMonth(_ecfService.RetornarDataMovimento().Year, _ecfService.RetornarDataMovimento().Month) == _ecfService.RetornarDataMovimento().Day;
        }

        private void ProcessarReducaoZPosto()
        {
            // Subscribes before publishing the request, so the response handler is already in
            // place when the reply arrives.
            AssinarEventoBicosSemComunicacao();

            var abastecimentos = _seletorEsquerdo.Get<PainelEsquerdoPosto>().ObterAbastecimentosReducaoZ();
            // Dispenses are handed to the ECF service before the request is published, so they are
            // set before the emission in the response handler runs.
            _ecfService.SetarAbastecimentosReducaoZ(abastecimentos);

            _eventPublisher.Publish(new BicoSemComunicacaoRequest());
        }

        private void AssinarEventoBicosSemComunicacao()
        {
            _bicosSemComunicacaoDispose = _eventPublisher.GetEvent<BicoSemComunicacaoResponse>(response =>
            {
                // Disposing at the start of the handler stops later responses from starting
                // another emission.
                _bicosSemComunicacaoDispose.Dispose();

                var relatorioBicos = _seletorEsquerdo.Get<PainelEsquerdoPosto>().ObterRelatorioBicosSemComunicacao(response.Bicos);
                _ecfService.SetarBicosSemComunicacaoReducaoZ(relatorioBicos);

                // The response handler is dispatched to the UI thread, so ExecutarProcesso
                // captures the UI synchronization context for its continuation.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    ExecutarProcesso("Emitindo redução Z", () =>
                    {
                        _ecfService.EmitirReducaoZ();
                    }, () =>
                    {
                        // If no Z reduction is recorded for today after the attempt,
                        // previous-month fuel stock is checked.
                        if (!_ecfService.VerificarReducaoZEmitidaHoje())
                            _seletorEsquerdo.Get<PainelEsquerdoPosto>().VerificarEstoqueFisicoCombustiveisMesAnterior();
                    });
                }));
            });
        }

        private void AbrirJornadaFiscal()
        {
            // Runs the opening checks, which may register the completion action, then shows the
            // opening panel.
            VerificarAberturaJornadaFiscal();
            Seletor.Selecionar<PainelAbrirJornada>();
        }

        /// <summary>
        /// Same checks as the menu item, then runs the opening directly with the given amount;
        /// being async void, its exceptions do not reach the caller.
        /// </summary>
        public async void AbrirJornadaFiscalTurno(decimal valor)
        {
            VerificarAberturaJornadaFiscal();
            await Seletor.Get<PainelAbrirJornada>().ExecutarAberturaJornadaFiscal(valor);
        }

        private void VerificarAberturaJornadaFiscal()
        {
            // A pending Z reduction or one already issued today only shows a warning; in both
            // cases, and when offline, no completion action is registered.
            if (_ecfService.VerificarReducaoZPendente())
            {
                DialogoFactory.MostrarDialogoConfirma("Redução Z pendente. Verifique!");
                return;
            }

            if (_ecfService.VerificarReducaoZEmitidaHoje())
            {
                DialogoFactory.MostrarDialogoConfirma("Redução Z já emitida. Verifique!");
                return;
            }

            if (!_service.OnlineMsg())
                return;

            // After the fiscal day is opened, the panel calls back to check previous-month fuel
            // stock.
            Seletor.Get<PainelAbrirJornada>().SetarAcaoAoConcluir(VerificarEstoqueFisicoCombustiveis);
        }

        private void VerificarEstoqueFisicoCombustiveis()
        {
            // Outside fuel stations the completion action does nothing.
            if (!DadosSistema.IsPostoCombustivel)
                return;

            _seletorEsquerdo.Get<PainelEsquerdoPosto>().VerificarEstoqueFisicoCombustiveisMesAnterior();
        }

        private void RecuperarDadosReducaoZ()
        {
            ExecutarProcesso("Recuperando e atualizando dados RZ", () =>
            {
                // Dates whose Z reduction data was updated are shown one per line; an empty result
                // shows a fixed message instead.
                var datasEncontradas = _ecfService.AtualizarDadosReducaoZ();
                DialogoFactory.MostrarDialogoConfirma(!datasEncontradas.Any()
                    ? "Nenhuma redução Z foi atualizada!"
                    : string.Join(Environment.NewLine, datasEncontradas));
            });
        }

        private async void ExecutarProcesso(string mensagem, Action action, Action actionApos = null)
        {
            LoaderProcessoService.MostrarLoader(mensagem);

            // The action runs on a background task; on success the main thread is asked to
            // navigate back from inside the task.
            await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                action.Invoke();

                ThreadPrincipal.Executar(() =>
                {
                    Seletor.Voltar();
                });
            }).ContinueWith(task =>
            {
                // The continuation runs whether the task faulted or not: it hides the loader,
                // shows any exception, navigates back and then runs the follow-up action, which
                // therefore also runs after a failure.
                LoaderProcessoService.EsconderLoader();

                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception, "", false, false);
                }

                Seletor.Voltar();
                actionApos?.Invoke();
            }
            , System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
