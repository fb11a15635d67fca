/*
 * Backs the electronic fiscal document settings screen. ProjectedAsViewModel copies the NFe
 * section of a ConfiguracaoServidorDto into editable wrapper view models and plain properties, and
 * AtualizarDto writes every value back into a DTO of the same type. Commands let the user pick a
 * signing certificate, refresh the municipal and national NFS-e parameter text through
 * NotaFiscalServicoEletronicaService, download and run a component installer, refresh component
 * files and show the stored NFS-e password. Most commands are available only while a parameter
 * string is non-empty, so fetching parameters also unlocks the related actions. Long operations
 * show MostrarProgressBar around their work and report through DialogoFactory.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Servidor.Infra.Interfaces;
using Servidor.Infra.Model.TiposConfiguracao;
using Servidor.Infra.Services;
using Servidor.Modulo.Configuracoes.Models;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq.Expressions;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace Servidor.Modulo.Configuracoes.ViewModels.NFe
{
    /// <summary>
    /// ViewModel das configurações de notas fiscais eletrônicas
    /// </summary>
    public class ConfiguracaoNFeViewModel : ServicoViewModelBase<ConfiguracaoServidorDto>
    {
        #region Private Fields

        /// <summary>
        /// Person DTO handed to the service calls that fetch NFS-e parameters; only the
        /// four-argument constructor sets it.
        /// </summary>
        private readonly PessoaDto _pessoaDto;
        /// <summary>
        /// Used to build a new NotaFiscalServicoEletronicaService for every operation; no service
        /// instance is kept between calls.
        /// </summary>
        private readonly IInstanciaService _instanciaService;
        /// <summary>
        /// Read only by PodeVisualizarSenhaNfse, to check whether the support user is logged in.
        /// </summary>
        private readonly ConfiguracaoServidor _configuracaoServidor;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the private fields and every command null and MostrarProgressBar unset; only the
        /// other constructor creates the commands.
        /// </summary>
        public ConfiguracaoNFeViewModel() { }

        /// <summary>
        /// Stores the collaborators, hands the DTO to the base class and creates the commands; the
        /// wrapper properties stay null until ProjectedAsViewModel runs.
        /// </summary>
        public ConfiguracaoNFeViewModel(
            ConfiguracaoServidorDto dto, 
            PessoaDto pessoaDto,
            IInstanciaService instanciaService,
            ConfiguracaoServidor configuracaoServidor) : base(dto)
        {
            _pessoaDto = pessoaDto;
            _instanciaService = instanciaService;
            _configuracaoServidor = configuracaoServidor;

            BuscarCertificadoCommand = new DelegateCommand(BuscarCertificado);
            // The parameter update and component update commands share one predicate, so both stay
            // unavailable until ParametrosNfseToText holds text.
            AtualizarParametrosNfseCommand = new DelegateCommand(AtualizarParametrosNfse, PodeAtualizarParametrosNfse);
            AtualizarComponenteNfseCommand = new DelegateCommand(AtualizarComponenteNfse, PodeAtualizarParametrosNfse);
            AtualizarArquivosNfseCommand = new DelegateCommand(AtualizarArquivosNfse, PodeAtualizarArquivosNfse);
            // Runs the same AtualizarArquivosNfse handler as the municipal files command; only the
            // availability check differs, reading the national parameter text instead.
            AtualizarArquivosNfseNacionalCommand = new DelegateCommand(AtualizarArquivosNfse, PodeAtualizarArquivosNfseNacional);
            AtualizarParametrosNfseNacionalCommand = new DelegateCommand(AtualizarParametrosNfseNacional, PodeAtualizarParametrosNfseNacional);
            AtualizarComponenteNfseNacionalCommand = new DelegateCommand(AtualizarComponenteNfseNacional, PodeAtualizarParametrosNfseNacional);
            VisualizarSenhaNfseCommand = new DelegateCommand(VisualizarSenhaNfse, PodeVisualizarSenhaNfse);

            // The progress bar starts hidden; each long operation shows it and hides it again when
            // it finishes.
            MostrarProgressBar = Visibility.Collapsed;
        }

        #endregion

        #region Command

        public ICommand BuscarCertificadoCommand { get; set; }

        public ICommand AtualizarParametrosNfseCommand { get; set; }
        public ICommand AtualizarComponenteNfseCommand { get; set; }
        public ICommand AtualizarArquivosNfseCommand { get; set; }
        public ICommand AtualizarArquivosNfseNacionalCommand { get; set; }
        public ICommand AtualizarParametrosNfseNacionalCommand { get; set; }
        public ICommand AtualizarComponenteNfseNacionalCommand { get; set; }
        public ICommand VisualizarSenhaNfseCommand { get; set; }
        #endregion Command

        #region Funções

        private void BuscarCertificado()
        {
            // Opens the certificate picker owned by the main window handle; a null result means
            // nothing was picked, and the stored thumbprint and validity text stay unchanged.
            CertificadoDigital = HelperCertificado.SelecionarCertificado(new WindowInteropHelper(Application.Current.MainWindow).Handle);

            if (CertificadoDigital == null)
            {
                return;
            }

            
            // Remaining validity measured against the local clock; a negative span means the
            // certificate has already expired.
            var tempoRestante = CertificadoDigital.NotAfter.Subtract(DateTime.Now);

           
            MostrarPin = Visibility.Collapsed;
          

            // TimeSpan.Days truncates toward zero: NotAfter ten days ahead gives "Faltam 10
            // dias...", three days past gives -3 and "vencido a 3 dias". Any span shorter than one
            // day, on either side of expiry, gives 0 and takes the expired branch with 0 days.
            var validade = tempoRestante.Days > 0 ? $"Faltam {tempoRestante.Days} dias para vencer o certificado." : $"Certificado vencido a {tempoRestante.Days * -1} dias.";

            // Only the thumbprint is kept in a wrapper; ProjectedAsViewModel uses it later to load
            // the certificate again.
            CertificadoDigitalNFeThumbPrint.Valor = CertificadoDigital.Thumbprint;
            // The validity text joins the NotBefore and NotAfter dates with the remaining-days
            // sentence built above.
            ValidadeCertificado.Valor = $"{CertificadoDigital.NotBefore} à {CertificadoDigital.NotAfter}. {validade}";
        }

        /// <summary>
        /// Gates the municipal parameter and component commands: both need non-empty parameter
        /// text, either loaded from the DTO or fetched earlier.
        /// </summary>
        private bool PodeAtualizarParametrosNfse()
        {
            return !string.IsNullOrEmpty(ParametrosNfseToText);
        }

        /// <summary>
        /// Async void command handler: it awaits the service without blocking the view, and no
        /// exception from the service call is caught here.
        /// </summary>
        private async void AtualizarParametrosNfse()
        {
            MostrarProgressBar = Visibility.Visible;

            // A new service per call; it receives the person DTO and returns the parameter text,
            // which may be empty.
            var parametrosToTextBatch = await new NotaFiscalServicoEletronicaService(_instanciaService)
                .ObterParametrosNotaFiscalServicoEletronicaAsync(_pessoaDto);

            // A null or empty reply hides the progress bar and returns, so the previous parameter
            // text is kept rather than cleared.
            if (string.IsNullOrEmpty(parametrosToTextBatch))
            {
                MostrarProgressBar = Visibility.Collapsed;
                return;
            }

            // Setting the text raises change notification and is what makes the text-gated
            // commands available.
            ParametrosNfseToText = parametrosToTextBatch;

            DialogoFactory.MostrarDialogoConfirma("Parâmetros atualizados com sucesso");

            MostrarProgressBar = Visibility.Collapsed;
        }

        /// <summary>
        /// Warns first that a component in use cannot be reinstalled, then downloads the installer
        /// into the application base directory and handles it in a chain of continuations.
        /// </summary>
        private void AtualizarComponenteNfse()
        {
            DialogoFactory.MostrarDialogoConfirma("Caso o componente esteja em uso você receberá mensagens de aviso durante a reinstalação, " +
                "não sendo possível sua conclusão." +
                "\nNesse caso reinicie o servidor e utilize novamente essa opção");

            MostrarProgressBar = Visibility.Visible;

            // The try block covers only starting the download; failures inside the continuations
            // surface through the second ContinueWith.
            try
            {
                using (var webClient = new WebClient())
                {
                    webClient
                        .DownloadFileTaskAsync("https://downloads.zenrizo.example/downloads/tecnospeed/setup.exe", System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setup.exe"))
                        .ContinueWith(task =>
                        {
                            // The first continuation runs whether the download succeeded or
                            // failed, so it rebuilds the target path and checks that the file
                            // exists before doing anything else.
                            var arquivo = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setup.exe"));

                            // If the download left no file, this continuation returns normally, so
                            // the next continuation sees a completed task and shows no message.
                            if (!File.Exists(arquivo.FullName))
                            {
                                return;
                            }

                            var type = System.Environment.OSVersion;
                            var processStartInfo = new ProcessStartInfo()
                            {
                                UseShellExecute = true,
                                FileName = arquivo.FullName,
                                WorkingDirectory = arquivo.Directory.FullName,
                                Arguments = "/VERYSILENT"
                            };
                            // With shell execute, the "runas" verb asks Windows for elevation. An
                            // empty verb is used only on Win32NT with major version 5 and minor 1
                            // or higher; for example 10.0 gets "runas" and 5.1 gets an empty verb.
                            processStartInfo.Verb = (type.Platform == PlatformID.Win32NT) && (type.Version.Major == 5) && (type.Version.Minor >= 1) ? "" : "runas";
                            processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            // Blocks the continuation thread until the installer exits; if
                            // Process.Start returns null there is nothing to wait on and the code
                            // moves on.
                            Process.Start(processStartInfo)?.WaitForExit();

                            // Removes the downloaded installer after it exits; a later run
                            // downloads it again to the same path.
                            arquivo.Delete();

                            // After installing, the component files are refreshed through the same
                            // service call that AtualizarArquivosNfse uses.
                            new NotaFiscalServicoEletronicaService(_instanciaService).AtualizarArquivosDoComponente();

                            DialogoFactory.MostrarDialogoConfirma("Componente atualizado com sucesso");

                            MostrarProgressBar = Visibility.Collapsed;
                        })
                        .ContinueWith(task =>
                        {
                            // This second continuation observes the first continuation's task, not
                            // the download. Only an exception thrown inside the first one, such as
                            // while running the installer, deleting the file or refreshing files,
                            // counts as a fault here.
                            if (!task.IsFaulted)
                            {
                                return;
                            }

                            // On failure the progress bar is hidden and a failure message is shown
                            // in place of the success message that the first continuation never
                            // reached.
                            MostrarProgressBar = Visibility.Collapsed;

                            DialogoFactory.MostrarDialogoConfirma("Falha ao atualizar o componente");
                        });
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Synchronous refresh of the component files, run by both the municipal and the national
        /// files commands.
        /// </summary>
        private void AtualizarArquivosNfse()
        {
            MostrarProgressBar = Visibility.Visible;

            ProcessMessages();

            try
            {
                // If the service throws, the catch block ends the method without showing the
                // success dialog.
                new NotaFiscalServicoEletronicaService(_instanciaService).AtualizarArquivosDoComponente();

                DialogoFactory.MostrarDialogoConfirma("Arquivos do componente atualizados com sucesso");
            }
            catch (Exception)
            {
            }
            finally
            {
                // The finally block hides the progress bar on both the success path and the
                // exception path.
                MostrarProgressBar = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Same condition as PodeAtualizarParametrosNfse: the municipal files command needs
        /// municipal parameter text.
        /// </summary>
        private bool PodeAtualizarArquivosNfse()
        {
            return !string.IsNullOrEmpty(ParametrosNfseToText);
        }
        /// <summary>
        /// Gates the national files command on the national parameter text, even though that
        /// command runs the shared handler.
        /// </summary>
        private bool PodeAtualizarArquivosNfseNacional()
        {
            return !string.IsNullOrEmpty(ParametrosNfseNacionalToText);
        }

        /// <summary>
        /// Gates both the national parameter command and the national component command.
        /// </summary>
        private bool PodeAtualizarParametrosNfseNacional()
        {
            return !string.IsNullOrEmpty(ParametrosNfseNacionalToText);
        }

        /// <summary>
        /// Unlike the municipal version, this runs synchronously: the service returns the national
        /// municipality text directly and the handler waits for it.
        /// </summary>
        private void AtualizarParametrosNfseNacional()
        {
            MostrarProgressBar = Visibility.Visible;

            var parametrosToTextBatch = new NotaFiscalServicoEletronicaService(_instanciaService)
                .AtualizarMunicipiosAmbienteNacional(_pessoaDto);

            // A null or empty reply keeps the existing national text and only hides the progress
            // bar.
            if (string.IsNullOrEmpty(parametrosToTextBatch))
            {
                MostrarProgressBar = Visibility.Collapsed;
                return;
            }

            ParametrosNfseNacionalToText = parametrosToTextBatch;

            DialogoFactory.MostrarDialogoConfirma("Parâmetros atualizados com sucesso");

            MostrarProgressBar = Visibility.Collapsed;
        }

        /// <summary>
        /// Same download, install, delete and refresh sequence as AtualizarComponenteNfse, using a
        /// separate installer file name so the two downloads never share a path.
        /// </summary>
        private void AtualizarComponenteNfseNacional()
        {
            DialogoFactory.MostrarDialogoConfirma("Caso o componente esteja em uso você receberá mensagens de aviso durante a reinstalação, " +
                "não sendo possível sua conclusão." +
                "\nNesse caso reinicie o servidor e utilize novamente essa opção");

            MostrarProgressBar = Visibility.Visible;

            try
            {
                using (var webClient = new WebClient())
                {
                    webClient
                        .DownloadFileTaskAsync("https://downloads.zenrizo.example/downloads/tecnospeed/setupnacional.exe", System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setupnacional.exe"))
                        .ContinueWith(task =>
                        {
                            var arquivo = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setupnacional.exe"));

                            if (!File.Exists(arquivo.FullName))
                            {
                                return;
                            }

                            var type = System.Environment.OSVersion;
                            var processStartInfo= new ProcessStartInfo()
                            {
                                UseShellExecute = true,
                                FileName = arquivo.FullName,
                                WorkingDirectory = arquivo.Directory.FullName,
                                Arguments = "/VERYSILENT"
                            };
                            // Same elevation rule as the municipal installer: empty verb only on
                            // Win32NT 5.1 and later 5.x, "runas" everywhere else.
                            processStartInfo.Verb = (type.Platform == PlatformID.Win32NT) && (type.Version.Major == 5) && (type.Version.Minor >= 1) ? "" : "runas";
                            processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            Process.Start(processStartInfo)?.WaitForExit();

                            arquivo.Delete();

                            new NotaFiscalServicoEletronicaService(_instanciaService).AtualizarArquivosDoComponente();

                            DialogoFactory.MostrarDialogoConfirma("Componente atualizado com sucesso");

                            MostrarProgressBar = Visibility.Collapsed;
                        })
                        .ContinueWith(task =>
                        {
                            // Again this checks the outcome of the first continuation, not of the
                            // download.
                            if (!task.IsFaulted)
                            {
                                return;
                            }

                            MostrarProgressBar = Visibility.Collapsed;

                            DialogoFactory.MostrarDialogoConfirma("Falha ao atualizar o componente");
                        });
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Shows the stored NFS-e password in a confirmation dialog; PodeVisualizarSenhaNfse
        /// decides when the command is available.
        /// </summary>
        private void VisualizarSenhaNfse()
        {
            DialogoFactory.MostrarDialogoConfirma(SenhaNFSe.Valor);
        }
        private bool PodeVisualizarSenhaNfse()
        {
            // Requires both a logged-in support user and a non-empty password; SenhaNFSe must
            // already have been created by ProjectedAsViewModel, or reading its Valor throws.
            return _configuracaoServidor.UsuarioSuporteLogado && !string.IsNullOrEmpty(SenhaNFSe.Valor);
        }
        #endregion Métodos

        #region Properties

        /// <summary>
        /// Every property below stores its value through the base class GetProperty and
        /// SetProperty, so assigning a new value raises change notification for the bound view.
        /// </summary>
        public Visibility MostrarProgressBar { get => GetProperty(() => MostrarProgressBar); set => SetProperty(() => MostrarProgressBar, value); }
        /// <summary>
        /// Set to Collapsed on load and after choosing a certificate; nothing in this class makes
        /// it visible.
        /// </summary>
        public Visibility MostrarPin { get => GetProperty(() => MostrarPin); set => SetProperty(() => MostrarPin, value); }
        /// <summary>
        /// Loaded certificate, rebuilt from the stored thumbprint on projection and replaced by the
        /// picker; AtualizarDto never writes it back, only its thumbprint.
        /// </summary>
        public X509Certificate2 CertificadoDigital { get => GetProperty(() => CertificadoDigital); set => SetProperty(() => CertificadoDigital, value); }
        public TextoViewModel CertificadoDigitalNFeThumbPrint { get => GetProperty(() => CertificadoDigitalNFeThumbPrint); set => SetProperty(() => CertificadoDigitalNFeThumbPrint, value); }
        public SenhaViewModel Pin { get => GetProperty(() => Pin); set => SetProperty(() => Pin, value); }
        public TextoViewModel ValidadeCertificado { get => GetProperty(() => ValidadeCertificado); set => SetProperty(() => ValidadeCertificado, value); }
        public InteiroViewModel DiasAvisoVencimentoCertificado { get => GetProperty(() => DiasAvisoVencimentoCertificado); set => SetProperty(() => DiasAvisoVencimentoCertificado, value); }
        public InteiroViewModel DiasAvisoCriticoVencimentoCertificado { get => GetProperty(() => DiasAvisoCriticoVencimentoCertificado); set => SetProperty(() => DiasAvisoCriticoVencimentoCertificado, value); }
        public ComboBoxViewModel TipoAmbiente { get => GetProperty(() => TipoAmbiente); set => SetProperty(() => TipoAmbiente, value); }
        public ComboBoxViewModel ModalidadeContingenciaPadraoNfe { get => GetProperty(() => ModalidadeContingenciaPadraoNfe); set => SetProperty(() => ModalidadeContingenciaPadraoNfe, value); }
        public ComboBoxViewModel TipoEmissaoNFe { get => GetProperty(() => TipoEmissaoNFe); set => SetProperty(() => TipoEmissaoNFe, value); }
        public ComboBoxViewModel TipoEmissaoCTe { get => GetProperty(() => TipoEmissaoCTe); set => SetProperty(() => TipoEmissaoCTe, value); }
        public ComboBoxViewModel TipoEmissaoMDFe { get => GetProperty(() => TipoEmissaoMDFe); set => SetProperty(() => TipoEmissaoMDFe, value); }
        public ComboBoxViewModel TipoEnvioLoteNFe { get => GetProperty(() => TipoEnvioLoteNFe); set => SetProperty(() => TipoEnvioLoteNFe, value); }
        public ComboBoxViewModel TipoEnvioLoteNFCe { get => GetProperty(() => TipoEnvioLoteNFCe); set => SetProperty(() => TipoEnvioLoteNFCe, value); }

        public ComboBoxViewModel TipoEnvioLoteNFSe { get => GetProperty(() => TipoEnvioLoteNFSe); set => SetProperty(() => TipoEnvioLoteNFSe, value); }
        public TextoViewModel IdentificadorCSCNFCe { get => GetProperty(() => IdentificadorCSCNFCe); set => SetProperty(() => IdentificadorCSCNFCe, value); }
        public TextoViewModel CSCCodigoSegurancaContribuinteNFCe { get => GetProperty(() => CSCCodigoSegurancaContribuinteNFCe); set => SetProperty(() => CSCCodigoSegurancaContribuinteNFCe, value); }
        public ComboBoxViewModel ModalidadeContingenciaPadraoNFCe { get => GetProperty(() => ModalidadeContingenciaPadraoNFCe); set => SetProperty(() => ModalidadeContingenciaPadraoNFCe, value); }
        public ComboBoxViewModel TipoEmissaoNFCe { get => GetProperty(() => TipoEmissaoNFCe); set => SetProperty(() => TipoEmissaoNFCe, value); }
        public ComboBoxViewModel ModalidadeContingenciaPadraoCTe { get => GetProperty(() => ModalidadeContingenciaPadraoCTe); set => SetProperty(() => ModalidadeContingenciaPadraoCTe, value); }
        public TextoViewModel LoginNFSe { get => GetProperty(() => LoginNFSe); set => SetProperty(() => LoginNFSe, value); }
        public SenhaViewModel SenhaNFSe { get => GetProperty(() => SenhaNFSe); set => SetProperty(() => SenhaNFSe, value); }
        public TextoViewModel NumeroAEDFe { get => GetProperty(() => NumeroAEDFe); set => SetProperty(() => NumeroAEDFe, value); }
        public TextoViewModel CodigoUsuario { get => GetProperty(() => CodigoUsuario); set => SetProperty(() => CodigoUsuario, value); }
        public TextoViewModel CodigoContribuinte { get => GetProperty(() => CodigoContribuinte); set => SetProperty(() => CodigoContribuinte, value); }
        public TextoViewModel ChavePrivadaNfseIssWeb { get => GetProperty(() => ChavePrivadaNfseIssWeb); set => SetProperty(() => ChavePrivadaNfseIssWeb, value); }
        public TextoViewModel UsuarioNfseIssWeb { get => GetProperty(() => UsuarioNfseIssWeb); set => SetProperty(() => UsuarioNfseIssWeb, value); }
        public SenhaViewModel SenhaNfseIssWeb { get => GetProperty(() => SenhaNfseIssWeb); set => SetProperty(() => SenhaNfseIssWeb, value); }
        /// <summary>
        /// Raw parameter text; whether it is empty decides which municipal NFS-e commands are
        /// available.
        /// </summary>
        public string ParametrosNfseToText { get => GetProperty(() => ParametrosNfseToText); set => SetProperty(() => ParametrosNfseToText, value); }
        public string ParametrosNfseNacionalToText { get => GetProperty(() => ParametrosNfseNacionalToText); set => SetProperty(() => ParametrosNfseNacionalToText, value); }
        /// <summary>
        /// Plain booleans are copied directly to and from the DTO, unlike the wrapper properties,
        /// whose Dto member is written back.
        /// </summary>
        public bool GerarNovosCodigosPagamentoNt2020006 { get => GetProperty(() => GerarNovosCodigosPagamentoNt2020006); set => SetProperty(() => GerarNovosCodigosPagamentoNt2020006, value); }
        public bool GerarQRVersao3Nt2025001 { get => GetProperty(() => GerarQRVersao3Nt2025001); set => SetProperty(() => GerarQRVersao3Nt2025001, value); }
        public bool GerarCamposReferenteReformaTributariaConsumo { get => GetProperty(() => GerarCamposReferenteReformaTributariaConsumo); set => SetProperty(() => GerarCamposReferenteReformaTributariaConsumo, value); }
        public bool EnviarEventosConciliacaoFinanceira { get => GetProperty(() => EnviarEventosConciliacaoFinanceira); set => SetProperty(() => EnviarEventosConciliacaoFinanceira, value); }
        public bool TransmitirNfceEmContingenciaAutomaticamente { get => GetProperty(() => TransmitirNfceEmContingenciaAutomaticamente); set => SetProperty(() => TransmitirNfceEmContingenciaAutomaticamente, value); }
        public BoleanoViewModel TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano { get => GetProperty(() => TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano); set => SetProperty(() => TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano, value); }

        /// <summary>
        /// Standard-specific fields such as these stay null unless ProjectedAsViewModel matched
        /// their PadraoNfse value.
        /// </summary>
        public TextoViewModel InscricaoSequencialNfseSiappa { get => GetProperty(() => InscricaoSequencialNfseSiappa); set => SetProperty(() => InscricaoSequencialNfseSiappa, value); }
        public SenhaViewModel SenhaNfseSiappa { get => GetProperty(() => SenhaNfseSiappa); set => SetProperty(() => SenhaNfseSiappa, value); }
        public SelecaoArquivoViewModel ArquivoAutorizacaoRps { get => GetProperty(() => ArquivoAutorizacaoRps); set => SetProperty(() => ArquivoAutorizacaoRps, value); }
        public TextoViewModel ChaveAcesso { get => GetProperty(() => ChaveAcesso); set => SetProperty(() => ChaveAcesso, value); }
        public ComboBoxViewModel TipoAmbienteNfse { get => GetProperty(() => TipoAmbienteNfse); set => SetProperty(() => TipoAmbienteNfse, value); }

        public bool PossuiCnc { get => GetProperty(() => PossuiCnc); set => SetProperty(() => PossuiCnc, value); }

        public ListaRejeicaoViewModel RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente { get => GetProperty(() => RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente); set => SetProperty(() => RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente, value); }
        public ComboBoxViewModel TipoDescontoNfse { get => GetProperty(() => TipoDescontoNfse); set => SetProperty(() => TipoDescontoNfse, value); }

        #endregion Properties

        #region Override

        /// <summary>
        /// Builds the wrappers from Dto.NFe. It must run before AtualizarDto, which reads the Dto
        /// of every wrapper created unconditionally here without a null check.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // Each wrapper is built from the matching Dto.NFe member, and AtualizarDto later reads
            // the same wrapper's Dto back into that member.
            CSCCodigoSegurancaContribuinteNFCe = new TextoViewModel(Dto.NFe.CSCCodigoSegurancaContribuinteNFCe);

            IdentificadorCSCNFCe = new TextoViewModel(Dto.NFe.IdentificadorCSCNFCe);

            ModalidadeContingenciaPadraoNFCe = new ComboBoxViewModel(Dto.NFe.ModalidadeContingenciaPadraoNFCe);
            
            ModalidadeContingenciaPadraoNfe = new ComboBoxViewModel(Dto.NFe.ModalidadeContingenciaPadraoNfe);

            TipoAmbiente = new ComboBoxViewModel(Dto.NFe.TipoAmbiente);
            
            TipoEmissaoNFCe = new ComboBoxViewModel(Dto.NFe.TipoEmissaoNFCe);
            
            TipoEmissaoNFe = new ComboBoxViewModel(Dto.NFe.TipoEmissaoNFe);
           
            TipoEmissaoCTe = new ComboBoxViewModel(Dto.NFe.TipoEmissaoCTe);
    
            ValidadeCertificado = new TextoViewModel(Dto.NFe.ValidadeCertificado);
     
            DiasAvisoVencimentoCertificado = new InteiroViewModel(Dto.NFe.DiasAvisoVencimentoCertificado);
            
            DiasAvisoCriticoVencimentoCertificado = new InteiroViewModel(Dto.NFe.DiasAvisoCriticoVencimentoCertificado);

            CertificadoDigitalNFeThumbPrint = new TextoViewModel(Dto.NFe.CertificadoDigitalNFeThumbPrint);
            
            Pin = new SenhaViewModel(Dto.NFe.Pin);

            // Needs CertificadoDigitalNFeThumbPrint created above, because the certificate is
            // looked up by its thumbprint text.
            CertificadoDigital = HelperCertificado.InicializarCertificado(CertificadoDigitalNFeThumbPrint.Valor);
            
            MostrarPin = Visibility.Collapsed;

            ModalidadeContingenciaPadraoCTe = new ComboBoxViewModel(Dto.NFe.ModalidadeContingenciaPadraoCTe);

            TipoEmissaoMDFe = new ComboBoxViewModel(Dto.NFe.TipoEmissaoMDFe);

            TipoEnvioLoteNFe = new ComboBoxViewModel(Dto.NFe.TipoEnvioLoteNFe);

            TipoEnvioLoteNFCe = new ComboBoxViewModel(Dto.NFe.TipoEnvioLoteNFCe);

            TipoEnvioLoteNFSe = new ComboBoxViewModel(Dto.NFe.TipoEnvioLoteNFSe);
            
            LoginNFSe = new TextoViewModel(Dto.NFe.LoginNfse);
            
            SenhaNFSe = new SenhaViewModel(Dto.NFe.SenhaNfse);

            // Parameter strings are copied as they are; an empty value keeps the related commands
            // unavailable until parameters are fetched.
            ParametrosNfseToText = Dto.NFe.ParametrosNfseToText;

            ParametrosNfseNacionalToText = Dto.NFe.ParametrosNfseNacionalToText;

            // Only the fields of the configured NFS-e standard are created. For example, with Giss
            // only NumeroAEDFe is built, while the IssCuritiba, IssDsf, Siappa and SigepWeb fields
            // stay null.
            var padraoNfse = Dto.NFe.PadraoNfse;

            if (padraoNfse == PadraoNfse.Giss)
            {
                NumeroAEDFe = new TextoViewModel(Dto.NFe.NumeroAEDFe);
            }

            if (padraoNfse == PadraoNfse.IssCuritiba)
            {
                CodigoUsuario = new TextoViewModel(Dto.NFe.CodigoUsuario);
                CodigoContribuinte = new TextoViewModel(Dto.NFe.CodigoContribuinte);
            }

            if (padraoNfse == PadraoNfse.IssDsf)
            {
                ChavePrivadaNfseIssWeb = new TextoViewModel(Dto.NFe.ChavePrivadaNfseIssWeb);
                UsuarioNfseIssWeb = new TextoViewModel(Dto.NFe.UsuarioNfseIssWeb);
                SenhaNfseIssWeb = new SenhaViewModel(Dto.NFe.SenhaNfseIssWeb);
            }

            if(padraoNfse == PadraoNfse.Siappa)
            {
                InscricaoSequencialNfseSiappa = new TextoViewModel(Dto.NFe.InscricaoSequencialNfseSiappa);
                SenhaNfseSiappa = new SenhaViewModel(Dto.NFe.SenhaNfseSiappa);
            }

            if (padraoNfse == PadraoNfse.SigepWeb)
            {
                ArquivoAutorizacaoRps = new SelecaoArquivoViewModel(Dto.NFe.ArquivoAutorizacaoRps);
                ChaveAcesso = new TextoViewModel(Dto.NFe.ChaveAcesso);
            }

            GerarNovosCodigosPagamentoNt2020006 = Dto.NFe.GerarNovosCodigosPagamentoNt2020006;
            GerarQRVersao3Nt2025001 = Dto.NFe.GerarQRVersao3Nt2025001;
            GerarCamposReferenteReformaTributariaConsumo = Dto.NFe.GerarCamposReferenteReformaTributariaConsumo;
            EnviarEventosConciliacaoFinanceira = Dto.NFe.EnviarEventosConciliacaoFinanceira;
            TransmitirNfceEmContingenciaAutomaticamente = Dto.NFe.TransmitirNfceEmContingenciaAutomaticamente;
            PossuiCnc = Dto.NFe.PossuiCnc;

            // This wrapper carries a warning text along with the stored flag.
            TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano =
                new BoleanoViewModel(
                    Dto.NFe.TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano,
                    "Atenção! As NFC-e's emitidas em contingência Off-line existentes atualmente serão transmitidas automaticamente.");

            TipoAmbienteNfse = new ComboBoxViewModel(Dto.NFe.TipoAmbienteNfse);

            RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente = new ListaRejeicaoViewModel(Dto.NFe.RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente);

            TipoDescontoNfse = new ComboBoxViewModel(Dto.NFe.TipoDescontoNfse);
        }

        /// <summary>
        /// Writes the current values into the given DTO, the reverse of ProjectedAsViewModel.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
              // T must be a ConfiguracaoServidorDto; for any other type the cast yields null and
              // the first assignment below throws NullReferenceException.
              var dtoConcreta = dto as ConfiguracaoServidorDto;

            dtoConcreta.NFe.CSCCodigoSegurancaContribuinteNFCe = CSCCodigoSegurancaContribuinteNFCe.Dto;
            dtoConcreta.NFe.IdentificadorCSCNFCe = IdentificadorCSCNFCe.Dto;
            dtoConcreta.NFe.ModalidadeContingenciaPadraoNFCe = ModalidadeContingenciaPadraoNFCe.Dto;
            dtoConcreta.NFe.ModalidadeContingenciaPadraoNfe = ModalidadeContingenciaPadraoNfe.Dto;
            dtoConcreta.NFe.ModalidadeContingenciaPadraoCTe = ModalidadeContingenciaPadraoCTe.Dto;
            dtoConcreta.NFe.TipoAmbiente = TipoAmbiente.Dto;
            dtoConcreta.NFe.TipoEmissaoNFCe = TipoEmissaoNFCe.Dto;
            dtoConcreta.NFe.TipoEmissaoNFe = TipoEmissaoNFe.Dto;
            dtoConcreta.NFe.TipoEmissaoCTe = TipoEmissaoCTe.Dto;
            dtoConcreta.NFe.ValidadeCertificado = ValidadeCertificado.Dto;
            dtoConcreta.NFe.DiasAvisoVencimentoCertificado = DiasAvisoVencimentoCertificado.Dto;
            dtoConcreta.NFe.DiasAvisoCriticoVencimentoCertificado = DiasAvisoCriticoVencimentoCertificado.Dto;
            dtoConcreta.NFe.Pin = Pin.Dto;
            dtoConcreta.NFe.CertificadoDigitalNFeThumbPrint = CertificadoDigitalNFeThumbPrint.Dto;
            dtoConcreta.NFe.TipoEmissaoMDFe = TipoEmissaoMDFe.Dto;
            dtoConcreta.NFe.TipoEnvioLoteNFe = TipoEnvioLoteNFe.Dto;
            dtoConcreta.NFe.TipoEnvioLoteNFCe = TipoEnvioLoteNFCe.Dto;
            dtoConcreta.NFe.TipoEnvioLoteNFSe = TipoEnvioLoteNFSe.Dto;
            dtoConcreta.NFe.LoginNfse = LoginNFSe.Dto;
            dtoConcreta.NFe.SenhaNfse = SenhaNFSe.Dto;
            // Standard-specific wrappers may be null, so an empty text DTO is stored in their
            // place; with Giss selected, CodigoUsuario is null and becomes a TextoDtoNull.
            dtoConcreta.NFe.NumeroAEDFe = NumeroAEDFe?.Dto ?? new TextoDtoNull();
            dtoConcreta.NFe.CodigoUsuario = CodigoUsuario?.Dto ?? new TextoDtoNull();
            dtoConcreta.NFe.CodigoContribuinte = CodigoContribuinte?.Dto ?? new TextoDtoNull();
            dtoConcreta.NFe.ChavePrivadaNfseIssWeb = ChavePrivadaNfseIssWeb?.Dto ?? new TextoDtoNull();
            dtoConcreta.NFe.UsuarioNfseIssWeb = UsuarioNfseIssWeb?.Dto ?? new TextoDtoNull();
            // Password fields fall back to SenhaDtoNull instead of a text DTO.
            dtoConcreta.NFe.SenhaNfseIssWeb = SenhaNfseIssWeb?.Dto ?? new SenhaDtoNull();
            dtoConcreta.NFe.GerarNovosCodigosPagamentoNt2020006 = GerarNovosCodigosPagamentoNt2020006;
            dtoConcreta.NFe.GerarQRVersao3Nt2025001 = GerarQRVersao3Nt2025001;
            dtoConcreta.NFe.GerarCamposReferenteReformaTributariaConsumo = GerarCamposReferenteReformaTributariaConsumo;
            dtoConcreta.NFe.EnviarEventosConciliacaoFinanceira = EnviarEventosConciliacaoFinanceira;
            dtoConcreta.NFe.TransmitirNfceEmContingenciaAutomaticamente = TransmitirNfceEmContingenciaAutomaticamente;
            dtoConcreta.NFe.PossuiCnc = PossuiCnc;
            dtoConcreta.NFe.TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano = TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano.Dto;

            dtoConcreta.NFe.InscricaoSequencialNfseSiappa = InscricaoSequencialNfseSiappa?.Dto ?? new TextoDtoNull();
            dtoConcreta.NFe.SenhaNfseSiappa = SenhaNfseSiappa?.Dto ?? new SenhaDtoNull();

            // The file selection also falls back to TextoDtoNull, so this DTO member accepts a
            // text DTO.
            dtoConcreta.NFe.ArquivoAutorizacaoRps = ArquivoAutorizacaoRps?.Dto ?? new TextoDtoNull();
            dtoConcreta.NFe.ChaveAcesso = ChaveAcesso?.Dto ?? new TextoDtoNull();

            // This wrapper and the ones below are always created on projection, so they are read
            // without a null check.
            dtoConcreta.NFe.TipoAmbienteNfse = TipoAmbienteNfse.Dto;

            dtoConcreta.NFe.RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente = RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente.Dto;

            dtoConcreta.NFe.TipoDescontoNfse = TipoDescontoNfse.Dto;
        }

        #endregion Override
    }
}
