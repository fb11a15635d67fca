/*
 * Drives the configuration editing screen: on navigation it loads server and client configuration
 * on a background task and builds the form on the UI thread, and on save it writes the edited DTO
 * back to both stores. After a save it publishes the changes, reinitializes the scale, serial
 * reader and non-fiscal printer services, refreshes the open-turn flag, applies the alert sound
 * and, for pharmacies, writes the VidaLink INI file before closing. Two peripheral commands test
 * the scale connection and print a test page, and each shows any exception in a dialog instead of
 * letting it escape. Saving is enabled only while a form exists and is valid.
 */
using DevExpress.Mvvm;
using DevExpress.Printing.Native;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.TiposInformacaoCodigoBarra;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Models;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;
using MelriRa.Infrastructure.Crosscutting.Windows;
using MelriRa.Ioc;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using M = Otus.Infraestrutura.Models;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class ConfiguracaoFichaViewModel : FichaBase<ConfiguracaoDto, GeralViewModel>
    {
        /// <summary>
        /// Used through Canal with a contract type to call server operations such as loading,
        /// saving and counting configuration data.
        /// </summary>
        private readonly IWService _service;
        private readonly IEventPublisher _eventPublisher;
        private readonly IConfiguracaoClientService _configuracaoClientService;
        private readonly IBalancaService _balancaService;
        private readonly ILeitorSerialService _leitorSerialService;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;

        public ConfiguracaoFichaViewModel(IWService service,
            IEventPublisher eventPublisher,
            IConfiguracaoClientService configuracaoClientService,
            IBalancaService balancaService,
            ILeitorSerialService leitorSerialService,
            IImpressoraNaoFiscalService impressoraNaoFiscalService)
            : base(string.Empty)
        {
            _service = service;
            _eventPublisher = eventPublisher;
            _configuracaoClientService = configuracaoClientService;
            _balancaService = balancaService;
            _leitorSerialService = leitorSerialService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;

            // GravarCommand asks PodeGravar for its enabled state; the scale test is asynchronous
            // and has its own enable check, while the printer test is always enabled.
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
            TestarBalancaCommand = new AsyncCommand<PerifericoViewModel>(TestarBalanca, PodeTestarBalanca);
            TestarImpressoraNaoFiscalCommand = new DelegateCommand<PerifericoViewModel>(TestarImpressoraNaoFiscal);
        }

        /// <summary>
        /// Only a selected port whose code is exactly 0 disables the test; if any link in the chain
        /// is null the lifted comparison is null != 0, which is true, so the command stays enabled.
        /// </summary>
        private bool PodeTestarBalanca(PerifericoViewModel arg)
        {
            return arg?.Balanca?.Porta?.ComboBox?.ItemSelecionado?.Codigo != 0;
        }

        /// <summary>
        /// Awaits the communication test against the scale settings built from the tab and shows
        /// its result as text; any exception, including one from building those settings, is shown
        /// as its message instead.
        /// </summary>
        private async Task TestarBalanca(PerifericoViewModel perifericoViewModel)
        {
            try
            {
                var result = await _balancaService.TestarComunicacao(perifericoViewModel.Balanca.RetornarBalanca());
                DialogoFactory.MostrarDialogoConfirma(result.ToString(), alignment: HorizontalAlignment.Center);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, alignment: HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// The test page is sent only after the user answers OK to the notice that printing reaches
        /// locally connected printers; any other answer skips it, and failures are shown as a
        /// message.
        /// </summary>
        private void TestarImpressoraNaoFiscal(PerifericoViewModel perifericoViewModel)
        {
            try
            {
                if (DialogoFactory.MostrarDialogoConfirma("A impressão somente será enviada para impressoras fisicamente conectadas a um computador.",
                    alignment: HorizontalAlignment.Center) == MessageBoxResult.OK)
                {
                    _impressoraNaoFiscalService.ImprimirPaginaTeste(perifericoViewModel.ImpressoraNaoFiscal.RetornarImpressoraNaoFiscal());
                }
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, alignment: HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Builds the form only on the first call, so later navigations reuse the form already
        /// loaded.
        /// </summary>
        protected override void OnParametroInformado(
            object sender,
            NavigationParameters navigationParameters)
        {
            if (Formulario.IsNotNull())
                return;

            LoaderProcessoService.MostrarLoader("Carregando configurações...");
            // Both fetches run off the UI thread; the client configuration is attached to the
            // server DTO so one object carries both into the form.
            Task.Factory.StartNew(() =>
            {
                var configuracaoDto = _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IConfiguracaoModuleService, ConfiguracaoDto>(service => service.Obter());
                configuracaoDto.ConfiguracaoClient = _configuracaoClientService.ObterConfiguracao();

                return configuracaoDto;
            }).ContinueWith(task =>
            {
                // The continuation runs on the synchronization context captured when this method
                // was called, so Formulario is set on the UI thread. A faulted task is rethrown as
                // its AggregateException, shown, and the view closed; the loader is hidden in
                // every case.
                try
                {
                    if (task.IsFaulted)
                        throw task.Exception;
                    Formulario = new GeralViewModel(task.Result, AgendadorDeTarefas.Criar(), task.Result.ConfiguracaoClient).CriarFormulario();
                }
                catch (Exception Erro)
                {
                    HelperException.ShowLastException(Erro);
                    FecharView();
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Steps run in order and stop at the first exception, which is shown in a dialog with the
        /// view left open; steps that already ran, such as the server save, are not undone.
        /// </summary>
        protected void Gravar()
        {
            try
            {
                var configuracaoDto = (Formulario as IFormularioEntity).ToDto<ConfiguracaoDto>();

                // Declining the digit-reduction warning returns before anything is saved.
                if (!ConfirmouReducaoDigitosBalanca(configuracaoDto))
                    return;

                // Server configuration is saved first, then the client part, then the full DTO and
                // its Mfe section are published as two separate events.
                _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IConfiguracaoModuleService>(service => service.Salvar(configuracaoDto));
                _configuracaoClientService.Salvar(configuracaoDto.ConfiguracaoClient);
                _eventPublisher.Publish(configuracaoDto);
                _eventPublisher.Publish(configuracaoDto.ConfiguracaoClient.Mfe);

                // Peripheral services are reinitialized only after the new settings have been
                // saved and published.
                _balancaService.Inicializar(false);
                _leitorSerialService.Inicializar();
                _impressoraNaoFiscalService.Inicializar();

                // Blocks on the asynchronous turn query and marks the user's turn as open unless
                // the service returned the TurnoDtoNull placeholder.
                DadosSistema.SetarTurnoAbertoDoUsuario(!_service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.ITurnoModuleService, Task<MelriRa.Application.Main.Dto.Auxiliares.Turnos.TurnoDto>>(y => y.ObterTurnoAbertoDoUsuarioLogadoAsync()).Result.Is<MelriRa.Application.Main.Dto.Auxiliares.Turnos.TurnoDtoNull>());

                // Applied only when the client configuration and its alert sound section are both
                // present.
                if (configuracaoDto.ConfiguracaoClient?.SomAlerta.IsNotNull() == true)
                    DialogoFactory.SetarTocarSomAlerta(configuracaoDto.ConfiguracaoClient.SomAlerta.TocarSomAlerta);

                ConfigurarArquivoFarmacia(configuracaoDto.ConfiguracaoClient);

                // Confirmation on close is turned off first so closing after a successful save
                // does not prompt.
                DisableConfirmOnClose();
                FecharView();
            }
            catch (Exception Erro)
            {
                DialogoFactory.MostrarDialogoConfirma(Erro.Message, alignment: HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Returns true unless the new barcode code digit count is smaller than the current system
        /// setting and the server reports records that would no longer fit. Example: current 6
        /// digits, new 5, server counts 3 records; the user sees that count and only Yes lets the
        /// save continue. An equal or larger digit count, or a count of 0 or less, skips the
        /// question.
        /// </summary>
        private bool ConfirmouReducaoDigitosBalanca(ConfiguracaoDto configuracaoDto)
        {
            var digitosAtuais = TiposDigitosCodigoInformacaoCodigoBarras.ObterQuantidadeDigitos(M.DadosSistema.ConfiguracaoDto.Saida.DigitosCodigoInformacaoCodigoBarras.Valor);
            var digitosNovos = TiposDigitosCodigoInformacaoCodigoBarras.ObterQuantidadeDigitos(configuracaoDto.Saida.DigitosCodigoInformacaoCodigoBarras.Valor);

            if (digitosNovos >= digitosAtuais)
                return true;

            var precisaTruncar = _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IConfiguracaoModuleService, int>(service => service.ContarCodigosInvalidosParaBalanca(digitosNovos));
            if (precisaTruncar <= 0)
                return true;

            return DialogoFactory.MostrarDialogoSimNao(
                $"Existem {precisaTruncar} registro(s) enviados para a balança cujo código não cabe em {digitosNovos} dígitos numéricos. " +
                "Eles passarão a ser lidos incorretamente no ponto de venda. Deseja salvar mesmo assim?",
                alignment: HorizontalAlignment.Center) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Does nothing unless pharmacy settings exist with VidaLink enabled; otherwise writes to
        /// an INI file in the Windows folder the path of the product query executable and of its
        /// return text file, both under the system directory.
        /// </summary>
        private void ConfigurarArquivoFarmacia(MelriRa.Infrastructure.Crosscutting.Config.ConfiguracaoClient configuracaoClient)
        {
            if (configuracaoClient.Farmacia.IsNull() || !configuracaoClient.Farmacia.UtilizarVidaLink)
                return;

            string folder = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            var iniFile = new IniFile(Path.Combine(folder, "LeProdLj_DOS.ini"));

            iniFile.Write("Application", "Appl_File_Name", Path.Combine(ObterDiretorioSistema(), "ConsultaProdutoPbm.exe"));
            iniFile.Write("Application", "Return_File_Name", Path.Combine(ObterDiretorioSistema(), "VidaLink", "ConsultaProdutoPbm.txt"));

            iniFile.Dispose();
        }

        /// <summary>
        /// Reads the suite record through RegistroWindowsService; returns an empty string for the
        /// SuiteZenrizoNull placeholder, otherwise the directory of the product described as
        /// Sistema G6, which is null when no such product or product list exists.
        /// </summary>
        private string ObterDiretorioSistema()
        {
            var diretorio = string.Empty;
            RegistroWindowsService registroSistemaService = new RegistroWindowsService();
            var suiteZenrizo = registroSistemaService.LerRegistro();
            if (suiteZenrizo is SuiteZenrizoNull)
                return diretorio;

            diretorio = suiteZenrizo?.Produtos?.FirstOrDefault(x => x.Descricao == "Sistema G6")?.Diretorio;

            return diretorio;
        }

        /// <summary>
        /// True only when a form exists and reports itself valid, so a null Formulario disables
        /// saving.
        /// </summary>
        private bool PodeGravar()
        {
            return Formulario?.Valido == true;
        }

        public DelegateCommand GravarCommand { get; set; }
        public ICommand TestarBalancaCommand { get; set; }
        public ICommand TestarImpressoraNaoFiscalCommand { get; set; }

        /// <summary>
        /// Drops the command references before the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            GravarCommand = null;
            TestarBalancaCommand = null;
            TestarImpressoraNaoFiscalCommand = null;

            base.Dispose();
        }
    }
}
