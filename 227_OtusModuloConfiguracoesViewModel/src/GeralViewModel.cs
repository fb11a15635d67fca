/*
 * Backs the general-settings screen. ProjectedAsViewModel wraps each field of
 * ConfiguracaoDto.Geral, plus a few machine-local settings, in an editor view model. AtualizarDto
 * later copies those editors back into a ConfiguracaoDto, so ProjectedAsViewModel must run first
 * or the copy-back reaches editors that were never built. Some editors exist only on posto builds,
 * for certain permission levels or in matriz/filial setups, and both methods test the same
 * conditions. Saving also creates or removes a scheduled startup task and writes the colour
 * settings, and commands run one-off actions such as creating portal logins through a web API.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil.Classes;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.Windows;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    /// <summary>
    /// Edits the Geral part of the ConfiguracaoDto that the base class holds as Dto, plus the
    /// sub-models SomAlerta, Scanntech and DominioViewModel, which read and write their own parts
    /// of the same DTO. It also implements IViewModelPrincipal, whose title and form members sit
    /// near the end of the class.
    /// </summary>
    public class GeralViewModel : ViewModelAtivoBase<ConfiguracaoDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Used only by GerarSenhaUsuario to draw the random part of first-access passwords. One
        /// generator is created per view model and kept for its whole lifetime, so successive
        /// clicks of the credentials command share it.
        /// </summary>
        private readonly RandomNumberGenerator _random = RandomNumberGenerator.Create();
        /// <summary>
        /// Read only in ProjectedAsViewModel, to show whether the startup task already exists. It
        /// stays null under the parameterless constructor, so projection needs the three-argument
        /// constructor. Creating and removing the task later goes through a fresh
        /// AgendadorDeTarefas and not through this field.
        /// </summary>
        private readonly IAgendadorDeTarefas _agendadorDeTarefas;
        /// <summary>
        /// Machine-specific client settings. They supply the SomAlerta and Scanntech sub-models
        /// and, on posto builds, the ImprimirComprovanteAbastecimento value. It is protected so
        /// derived classes can read it, and it is null under the parameterless constructor.
        /// </summary>
        protected readonly ConfiguracaoClient ConfiguracaoClientDto;

        #region "Construtor"
        /// <summary>
        /// Leaves every field, command, sub-model and editor null. Only the three-argument
        /// constructor prepares the instance for projection and for the commands bound by the view.
        /// </summary>
        public GeralViewModel()
        { }

        /// <summary>
        /// Wires the dependencies, the two sub-models and the commands. The many editor properties
        /// are not built here but later, in ProjectedAsViewModel, which reads Dto after the base
        /// constructor has stored it.
        /// </summary>
        public GeralViewModel(ConfiguracaoDto dto, IAgendadorDeTarefas agendadorDeTarefas, ConfiguracaoClient configuracaoClientDto)
            : base(dto)
        {
            _agendadorDeTarefas = agendadorDeTarefas;
            ConfiguracaoClientDto = configuracaoClientDto;

            // When the client settings have no SomAlerta part, a freshly created
            // ConfiguracaoSomAlerta is used instead, so SomAlerta is non-null after this
            // constructor. The null-conditional calls on it further down matter only for the
            // parameterless path.
            SomAlerta = new SomAlertaViewModel(configuracaoClientDto.SomAlerta ?? ConfiguracaoSomAlerta.Criar());
            // The parameter type is this view model, but neither delegate uses its argument. The
            // can-execute check reads Dto directly, not the TokenParametrizaSoft editor.
            RemoverTokenParametrizaSoftCommand = new DelegateCommand<GeralViewModel>(RemoverTokenParametrizaSoft, PodeRemoverTokenParametrizaSoft);
            RedefinirCoresCommand = new DelegateCommand(RedefinirCores);
            GerarCredenciaisCommand = new DelegateCommand(GerarCredenciais);
            RecuperarSenhaEmpresaCommand = new DelegateCommand(RecuperarSenhaEmpresa);
            RecuperarSenhaContadorCommand = new DelegateCommand(RecuperarSenhaContador);
            // Same fallback as SomAlerta: a new ConfiguracaoScanntech is used when the client
            // settings carry none, so the sub-model always has something to project.
            Scanntech = new ScanntechViewModel(configuracaoClientDto.Scanntech ?? ConfiguracaoScanntech.Criar());
            // Can-execute reads SomAlertaNotificacao, which is assigned only in
            // ProjectedAsViewModel. The command therefore depends on projection having run before
            // the view queries it.
            OuvirSomAlertaNotificacaoCommand = new DelegateCommand(OuvirSomAlertaNotificacao, PodeOuvirSomAlertaNotificacao);
        }

        /// <summary>
        /// Swaps the token editor for one wrapping an empty TextoDtoNull, so the screen shows no
        /// token. Nothing is sent anywhere here; the dialog only tells the user that a restart is
        /// needed before a new token is created.
        /// </summary>
        private void RemoverTokenParametrizaSoft(GeralViewModel obj)
        {
            TokenParametrizaSoft = new TextoViewModel(new TextoDtoNull());
            DialogoFactory.MostrarDialogoConfirma("O sistema deve ser reiniciado para criação de um novo token!");
        }

        private bool PodeRemoverTokenParametrizaSoft(GeralViewModel arg)
        {
            // A null or empty Valor in Dto.Geral disables the command; any non-empty text enables
            // it. The editor replaced by the removal is not consulted.
            return !String.IsNullOrEmpty(Dto.Geral.TokenParametrizaSoft.Valor);
        }

        /// <summary>
        /// Resets the stored colour settings, informs the user and then ends the application. The
        /// dialog is called before Shutdown so the notice appears first, and AtualizarDto is not
        /// called, so edits made on this screen are not written.
        /// </summary>
        private void RedefinirCores()
        {
            ConfiguracaoCores.Redefinir();
            DialogoFactory.MostrarDialogoConfirma("O sistema será finalizado!");
            // Shuts down the whole WPF application through Application.Current, not just this
            // settings window.
            System.Windows.Application.Current.Shutdown();
        }
        
        /// <summary>
        /// Registers two logins on the accounting portal in order: first the accountant, then the
        /// company, which gets linked to the accountant through the usuario_pk returned by the
        /// first post. Cancelling or declining either dialog ends the flow at that point. If the
        /// company step is cancelled, the accountant may already be created and its e-mail already
        /// stored in EmailContadorZenrizoContabil.
        /// </summary>
        private async void GerarCredenciais()
        {
            // Exceptions from the person service, either HTTP post or a missing member on the
            // loaded data land in the catch below and are shown in a dialog. The method is async
            // void, so nothing is rethrown to the command that started it.
            try
            {
                // One service instance per click; both posts below go through it.
                var usuarioService = new ApiZenrizoContabilService();
                // Loads the logged-in company synchronously through the service channel. Its phone
                // is the fallback for the accountant login, and its CPF/CNPJ, name and main e-mail
                // seed the company login later on.
                var pessoa = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(x => x.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));

#pragma warning disable CS0618
                // Awaited call that returns the active people registered as Contabilista. The
                // result is enumerated twice below, once by Any and once by FirstOrDefault.
                var pessoas = await DadosSistema.GetService().Canal<IPessoaModuleService, Task<IEnumerable<PessoaDto>>>(x => x.ObterPessoasAtivasPorTipoCadastro(TipoPessoaCadastro.Contabilista));
#pragma warning restore CS0618
                // Only an active accountant with PermitirPainelZenrizoContabil set counts here.
                // When there are several, FirstOrDefault below takes the first one, and the
                // accountant is never chosen in the dialog.
                if (pessoas.Any(x => x.Fisica?.Contabilista?.PermitirPainelZenrizoContabil == true))
                {
                    #region CONTADOR
                    // Uses the same predicate as the Any check above, so contabilista is not null
                    // inside this branch.
                    var contabilista = pessoas.FirstOrDefault(x => x.Fisica?.Contabilista?.PermitirPainelZenrizoContabil == true);
                    // Pre-fills the input dialog with the accountant's main e-mail. The ref
                    // argument carries back whatever the user typed, and that text is what gets
                    // posted.
                    var emailContador = contabilista.EmailPrincipal.Endereco;
                    // Only OK continues. Any other result ends the flow quietly, with nothing
                    // posted and nothing stored.
                    if (DialogoFactory.MostrarDialogoEntradaString(ref emailContador, "Informe o e-mail do contador", "Geração de credenciais para acesso ao portal do contador", new Infraestrutura.Models.Icones.IconeMensagem()) == MessageBoxResult.OK)
                    {
                        // Second confirmation showing the typed address. Answering anything but
                        // Yes skips both logins.
                        if (DialogoFactory.MostrarDialogoSimNao($"Confirma o e-mail '{emailContador}' para geração das credenciais do contador") == MessageBoxResult.Yes)
                        {
                            // The accountant's password is not shown on screen; the final message
                            // only says it was sent by e-mail, and only the company password
                            // appears there.
                            dynamic senhaContador = GerarSenhaUsuario();

                            // Builds the accountant login. CPF/CNPJ, name and razão social all
                            // come from the contabilista record. The phone falls back to the
                            // company's main number when the accountant's number is null or empty.
                            // The tipo de cadastro is "contador", and cadastro automático is
                            // switched off.
                            var usuarioContador = Usuario.Criar()
                                .ComCnpj(contabilista.CpfCnpj)
                                .ComEmail(emailContador)
                                .ComNome(contabilista.Nome)
                                .ComRazaoSocial(contabilista.Nome)
                                .ComTelefone(String.IsNullOrEmpty(contabilista.TelefonePrincipal.Numero) ? pessoa.TelefonePrincipal.Numero : contabilista.TelefonePrincipal.Numero)
                                .ComSenha(senhaContador)
                                .ComTipoCadastro("contador")
                                .ComCadastroAutomatico(false);

                            // The loader is shown through ThreadPrincipal so it runs on the UI
                            // thread; after the await above, the continuation is not assumed to be
                            // on that thread.
                            ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Gerando credenciais..."));
                            // Posts to the endpoint carried by the Usuario object itself. The
                            // response fields read below are usuario_pk, status and email.
                            var responseContador = await usuarioService.Post<Usuario>(usuarioContador.EndPoint, usuarioContador);

                            // Hides the loader before the company dialogs so the user can type.
                            // The finally block hides it again, which also covers every early
                            // exit.
                            ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                            // Primary key of the accountant just created. ComContador passes it on
                            // so the company login is linked to this accountant.
                            string usuarioPk = responseContador.usuario_pk;
                            // Only a status equal to the string "201" adds the accountant lines to
                            // the final message. Any other status leaves the text empty, but the
                            // flow still goes on to the company step.
                            string resultadoContador = responseContador.status.Equals("201")
                                ? $"\nCONTADOR\nE-mail: {responseContador.email} \nSenha de acesso enviada para o e-mail do contador"
                                : string.Empty;

                            // Stored only in the editor. It reaches the DTO when AtualizarDto runs
                            // on save, and RecuperarSenhaContador reads it from this editor.
                            EmailContadorZenrizoContabil.Valor = emailContador;
                            #endregion

                            #region EMPRESA
                            // Company e-mail dialog, pre-filled with the logged-in company's main
                            // address; the same OK and Yes rules apply as for the accountant.
                            var emailEmpresa = pessoa.EmailPrincipal.Endereco;
                            if (DialogoFactory.MostrarDialogoEntradaString(ref emailEmpresa, "Informe o e-mail da empresa", "Geração de credenciais para acesso ao portal do contador", new Infraestrutura.Models.Icones.IconeMensagem()) == MessageBoxResult.OK)
                            {
                                if (DialogoFactory.MostrarDialogoSimNao($"Confirma o e-mail '{emailEmpresa}' para geração das credenciais da empresa") == MessageBoxResult.Yes)
                                {
                                    // A new password, drawn independently of the accountant's.
                                    // This one is shown to the user in the final dialog.
                                    dynamic senha = GerarSenhaUsuario();

                                    // Builds the company login. The name is the logged-in user's
                                    // name, the razão social is the company name, and the phone is
                                    // the company's main number with no fallback. ComContador
                                    // links it to the accountant through usuarioPk, and the tipo
                                    // de cadastro is "usuario".
                                    var usuario = Usuario.Criar()
                                        .ComCnpj(pessoa.CpfCnpj)
                                        .ComEmail(emailEmpresa)
                                        .ComNome(DadosSistema.NomeUsuario)
                                        .ComRazaoSocial(pessoa.Nome)
                                        .ComTelefone(pessoa.TelefonePrincipal.Numero)
                                        .ComSenha(senha)
                                        .ComContador(usuarioPk)
                                        .ComTipoCadastro("usuario")
                                        .ComCadastroAutomatico(false);

                                    ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Gerando credenciais..."));
                                    // Second post. Its token and empresa_relacionada are copied
                                    // into the editors below whatever status comes back.
                                    var responseEmpresa = await usuarioService.Post<Usuario>(usuario.EndPoint, usuario);

                                    // These three editors change only in memory, like the
                                    // accountant e-mail; AtualizarDto writes them into the DTO on
                                    // save.
                                    TokenZenrizoContabil.Valor = responseEmpresa.token;
                                    EmpresaRelacionadaZenrizoContabil.Valor = responseEmpresa.empresa_relacionada;
                                    EmailEmpresaZenrizoContabil.Valor = emailEmpresa;
                                    // Example: status "201" with the generated password
                                    // Zenrizo3002 adds a first-access block with the returned
                                    // e-mail and that password. With any other status the block is
                                    // empty, yet the success heading is still shown.
                                    string resultadoEmpresa = responseEmpresa.status.Equals("201")
                                        ? $"\nInformações para primeiro acesso.\nEMPRESA\nE-mail: {responseEmpresa.email} \nSenha: {senha}"
                                        : string.Empty;
                                    // Hidden before the modal message so the loader does not cover
                                    // it.
                                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                                    // The company block is placed before the accountant block in
                                    // the message, even though the accountant was created first.
                                    DialogoFactory.MostrarDialogoConfirma($"Credenciais cadastradas com sucesso!{resultadoEmpresa} {resultadoContador}");
                                }
                            }
                            #endregion
                        }
                    }
                }
                else
                {
                    // Reached when no active Contabilista has PermitirPainelZenrizoContabil set to
                    // true, which includes an empty list.
                    DialogoFactory.MostrarDialogoConfirma("Nenhuma pessoa do tipo 'Contabilista' com permissão para utilizar o painel do contador foi encontrada!\nVerifique o cadastro do 'Contabilista'.");
                }
            }
            catch (Exception ex)
            {
                // Shows the inner exception's message when there is one, otherwise the exception's
                // own message.
                DialogoFactory.MostrarDialogoConfirma($"Não foi possível gerar as credenciais! \n Exceção:{ex.InnerException?.Message ?? ex.Message}");
            }
            finally
            {
                // Runs on every exit, including the declined dialogs and the catch, so no path
                // leaves the loader showing.
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }

        /// <summary>
        /// Builds a first-access password as the fixed prefix "Zenrizo" followed by a four-digit
        /// number. It returns object, and the callers keep the result as dynamic before handing it
        /// to ComSenha.
        /// </summary>
        private object GerarSenhaUsuario()
        {
            // Four bytes make up exactly one unsigned 32-bit value.
            var bytes = new byte[4];
            _random.GetBytes(bytes);
            // The remainder modulo 8999 lies between 0 and 8998, so numero runs from 1000 to 9998
            // and always fits in int. Example: a drawn value of 20000 gives 20000 % 8999 = 2002,
            // and numero is 3002.
            var numero = 1000 + (int)(BitConverter.ToUInt32(bytes, 0) % 8999);
            // Continuing the example, the result is "Zenrizo3002".
            return $"Zenrizo{numero}";
        }

        private void RecuperarSenhaEmpresa()
        {
            // Starts the portal's password-recovery page through Process.Start, with the company
            // e-mail escaped as a query value. A null stored e-mail becomes an empty parameter
            // instead of throwing.
            Process.Start($"https://portal.example/esqueceu_senha?email={Uri.EscapeDataString(EmailEmpresaZenrizoContabil.Valor ?? string.Empty)}");
        }

        private void RecuperarSenhaContador()
        {
            // Same as the company version, but uses the accountant e-mail that was either loaded
            // from Dto or set by GerarCredenciais.
            Process.Start($"https://portal.example/esqueceu_senha?email={Uri.EscapeDataString(EmailContadorZenrizoContabil.Valor ?? string.Empty)}");
        }

        private void OuvirSomAlertaNotificacao()
        {
            // Converts the selected item's Descricao back to the matching SomNotificacao member
            // through its description, then plays that sound.
            AlertaSonoro.TocarSomNotificacao(SomAlertaNotificacao.ComboBox.ItemSelecionado.Descricao.RetornarValorPelaDescription<SomNotificacao>());
        }

        private bool PodeOuvirSomAlertaNotificacao()
        {
            // Enabled only while the combo has a selection, which keeps the lookup above from
            // running on no item.
            return SomAlertaNotificacao.ComboBox.PossuiItemSelecionado;
        }
        #endregion

        #region "Propriedades"
        /// <summary>
        /// A plain bool, not an editor around a DTO. It mirrors whether the startup task exists, is
        /// set in ProjectedAsViewModel and is acted on by InicializacaoComWindows during
        /// AtualizarDto; it is never stored in the DTO.
        /// </summary>
        public bool IniciarComWindows
        {
            get { return GetProperty(() => IniciarComWindows); }
            set { SetProperty(() => IniciarComWindows, value); }
        }

        public CasasDecimaisViewModel CasasDecimaisValorUnitario
        {
            get { return GetProperty(() => CasasDecimaisValorUnitario); }
            set { SetProperty(() => CasasDecimaisValorUnitario, value); }
        }

        public CasasDecimaisViewModel CasasDecimaisQuantidade
        {
            get { return GetProperty(() => CasasDecimaisQuantidade); }
            set { SetProperty(() => CasasDecimaisQuantidade, value); }
        }

        /// <summary>
        /// Built only on posto builds. AtualizarDto reads it under the same condition, so it stays
        /// null elsewhere without harm.
        /// </summary>
        public ComboBoxViewModel TipoLivroMovimentacaoCombustivel
        {
            get { return GetProperty(() => TipoLivroMovimentacaoCombustivel); }
            set { SetProperty(() => TipoLivroMovimentacaoCombustivel, value); }
        }

        /// <summary>
        /// Posto-only as well, and limited to the 2-to-3 interval given in ProjectedAsViewModel.
        /// </summary>
        public InteiroIntervaloViewModel CasasDecimaisEnviarConcentrador
        {
            get { return GetProperty(() => CasasDecimaisEnviarConcentrador); }
            set { SetProperty(() => CasasDecimaisEnviarConcentrador, value); }
        }

        /// <summary>
        /// Built only for Administrador or AdministradorIndustria users.
        /// </summary>
        public ComboBoxViewModel TipoAgendamento
        {
            get { return GetProperty(() => TipoAgendamento); }
            set { SetProperty(() => TipoAgendamento, value); }
        }

        public BoleanoViewModel PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto
        {
            get { return GetProperty(() => PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto); }
            set { SetProperty(() => PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto, value); }
        }

        public BoleanoViewModel VisualizarQuantidadeSaldoNaListaDeProdutosServicos
        {
            get { return GetProperty(() => VisualizarQuantidadeSaldoNaListaDeProdutosServicos); }
            set { SetProperty(() => VisualizarQuantidadeSaldoNaListaDeProdutosServicos, value); }
        }
        
        /// <summary>
        /// Built only when PodeMostrarConfiguracaoMatriz is true. Otherwise AtualizarDto saves a
        /// BoleanoDtoNull for AtualizarPrecoVendaFiliais.
        /// </summary>
        public BoleanoViewModel AtualizarPrecoVendaTodasEmpresas
        {
            get { return GetProperty(() => AtualizarPrecoVendaTodasEmpresas); }
            set { SetProperty(() => AtualizarPrecoVendaTodasEmpresas, value); }
        }

        /// <summary>
        /// Built only for Gerencial, Administrador or AdministradorIndustria users.
        /// </summary>
        public BoleanoViewModel ImprimirFichaCadastral40Colunas
        {
            get { return GetProperty(() => ImprimirFichaCadastral40Colunas); }
            set { SetProperty(() => ImprimirFichaCadastral40Colunas, value); }
        }

        public BoleanoViewModel PermitirEnvioDeArquivosFiscaisZenrizoContabil
        {
            get { return GetProperty(() => PermitirEnvioDeArquivosFiscaisZenrizoContabil); }
            set { SetProperty(() => PermitirEnvioDeArquivosFiscaisZenrizoContabil, value); }
        }

        /// <summary>
        /// This editor and the three below are filled from the saved DTO and overwritten in memory
        /// by GerarCredenciais.
        /// </summary>
        public TextoViewModel TokenZenrizoContabil
        {
            get { return GetProperty(() => TokenZenrizoContabil); }
            set { SetProperty(() => TokenZenrizoContabil, value); }
        }

        public TextoViewModel EmpresaRelacionadaZenrizoContabil
        {
            get { return GetProperty(() => EmpresaRelacionadaZenrizoContabil); }
            set { SetProperty(() => EmpresaRelacionadaZenrizoContabil, value); }
        }

        public TextoViewModel EmailContadorZenrizoContabil
        {
            get { return GetProperty(() => EmailContadorZenrizoContabil); }
            set { SetProperty(() => EmailContadorZenrizoContabil, value); }
        }

        public TextoViewModel EmailEmpresaZenrizoContabil
        {
            get { return GetProperty(() => EmailEmpresaZenrizoContabil); }
            set { SetProperty(() => EmailEmpresaZenrizoContabil, value); }
        }

        public RegistrosPorPaginaViewModel RegistrosPorPaginaProdutoServico
        {
            get { return GetProperty(() => RegistrosPorPaginaProdutoServico); }
            set { SetProperty(() => RegistrosPorPaginaProdutoServico, value); }
        }

        public RegistrosPorPaginaViewModel RegistrosPorPaginaPessoa
        {
            get { return GetProperty(() => RegistrosPorPaginaPessoa); }
            set { SetProperty(() => RegistrosPorPaginaPessoa, value); }
        }

        /// <summary>
        /// Set once in the constructor. They project and write back through their own methods,
        /// called from this class's ProjectedAsViewModel and AtualizarDto.
        /// </summary>
        public SomAlertaViewModel SomAlerta { get; protected set; }
        public ScanntechViewModel Scanntech { get; protected set; }

        /// <summary>
        /// Read from DadosSistema on each access, not cached. Projection uses it to decide whether
        /// AtualizarPrecoVendaTodasEmpresas is built.
        /// </summary>
        public bool PodeMostrarConfiguracaoMatriz => DadosSistema.IsMatrizFilial;

        public TextoViewModel LicencaParametrizaSoft
        {
            get { return GetProperty(() => LicencaParametrizaSoft); }
            set { SetProperty(() => LicencaParametrizaSoft, value); }
        }

        /// <summary>
        /// RemoverTokenParametrizaSoft replaces this with an editor around TextoDtoNull.
        /// </summary>
        public TextoViewModel TokenParametrizaSoft
        {
            get { return GetProperty(() => TokenParametrizaSoft); }
            set { SetProperty(() => TokenParametrizaSoft, value); }
        }

        /// <summary>
        /// Limited to the 1-to-400 interval given in ProjectedAsViewModel.
        /// </summary>
        public InteiroIntervaloViewModel NumeroRegistrosSaneamentoIMendes
        {
            get { return GetProperty(() => NumeroRegistrosSaneamentoIMendes); }
            set { SetProperty(() => NumeroRegistrosSaneamentoIMendes, value); }
        }

        public TextoViewModel AccessKeyShipay
        {
            get { return GetProperty(() => AccessKeyShipay); }
            set { SetProperty(() => AccessKeyShipay, value); }
        }

        public TextoViewModel SecretKeyShipay
        {
            get { return GetProperty(() => SecretKeyShipay); }
            set { SetProperty(() => SecretKeyShipay, value); }
        }

        public BoleanoViewModel UtilizarShipayDePagar
        {
            get { return GetProperty(() => UtilizarShipayDePagar); }
            set { SetProperty(() => UtilizarShipayDePagar, value); }
        }

        public TextoViewModel AccessKeyFNRH
        {
            get { return GetProperty(() => AccessKeyFNRH); }
            set { SetProperty(() => AccessKeyFNRH, value); }
        }

        public TextoViewModel SecretKeyFNRH
        {
            get { return GetProperty(() => SecretKeyFNRH); }
            set { SetProperty(() => SecretKeyFNRH, value); }
        }

        public BoleanoViewModel UtilizarAmbienteHomologacaoFNRH
        {
            get { return GetProperty(() => UtilizarAmbienteHomologacaoFNRH); }
            set { SetProperty(() => UtilizarAmbienteHomologacaoFNRH, value); }
        }

        public TextoViewModel ResponsavelKeyFNRH
        {
            get { return GetProperty(() => ResponsavelKeyFNRH); }
            set { SetProperty(() => ResponsavelKeyFNRH, value); }
        }

        public TextoViewModel EmailDePagar
        {
            get { return GetProperty(() => EmailDePagar); }
            set { SetProperty(() => EmailDePagar, value); }
        }

        public SenhaViewModel SenhaDePagar
        {
            get { return GetProperty(() => SenhaDePagar); }
            set { SetProperty(() => SenhaDePagar, value); }
        }

        public TextoViewModel TokenDePagar
        {
            get { return GetProperty(() => TokenDePagar); }
            set { SetProperty(() => TokenDePagar, value); }
        }

        public InteiroViewModel QuantidadeMinimaCreditoDePagar
        {
            get { return GetProperty(() => QuantidadeMinimaCreditoDePagar); }
            set { SetProperty(() => QuantidadeMinimaCreditoDePagar, value); }
        }
        
        /// <summary>
        /// The seven colour editors are not backed by Dto.Geral. They load from ConfiguracaoCores,
        /// and AtualizarDto saves them straight back through ConfiguracaoCores, outside the DTO.
        /// </summary>
        public PopupColorEditViewModel CorCadastros
        {
            get { return GetProperty(() => CorCadastros); }
            set { SetProperty(() => CorCadastros, value); }
        }

        public PopupColorEditViewModel CorEntradas
        {
            get { return GetProperty(() => CorEntradas); }
            set { SetProperty(() => CorEntradas, value); }
        }

        public PopupColorEditViewModel CorSaidas
        {
            get { return GetProperty(() => CorSaidas); }
            set { SetProperty(() => CorSaidas, value); }
        }

        public PopupColorEditViewModel CorFinanceiros
        {
            get { return GetProperty(() => CorFinanceiros); }
            set { SetProperty(() => CorFinanceiros, value); }
        }

        public PopupColorEditViewModel CorAuxiliares
        {
            get { return GetProperty(() => CorAuxiliares); }
            set { SetProperty(() => CorAuxiliares, value); }
        }

        public PopupColorEditViewModel CorIndustrias
        {
            get { return GetProperty(() => CorIndustrias); }
            set { SetProperty(() => CorIndustrias, value); }
        }

        public PopupColorEditViewModel CorArquivosFiscaisEletronicos
        {
            get { return GetProperty(() => CorArquivosFiscaisEletronicos); }
            set { SetProperty(() => CorArquivosFiscaisEletronicos, value); }
        }

        /// <summary>
        /// Limited to the 1-to-990 interval given in ProjectedAsViewModel.
        /// </summary>
        public InteiroIntervaloViewModel QuantidadeItensNotaAjusteMercadoria
        {
            get { return GetProperty(() => QuantidadeItensNotaAjusteMercadoria); }
            set { SetProperty(() => QuantidadeItensNotaAjusteMercadoria, value); }
        }

        public BoleanoViewModel PermitirSincronizacaoDeDadosScanntech
        {
            get { return GetProperty(() => PermitirSincronizacaoDeDadosScanntech); }
            set { SetProperty(() => PermitirSincronizacaoDeDadosScanntech, value); }
        }

        public TextoViewModel UsuarioScanntech
        {
            get { return GetProperty(() => UsuarioScanntech); }
            set { SetProperty(() => UsuarioScanntech, value); }
        }

        public SenhaViewModel SenhaScanntech
        {
            get { return GetProperty(() => SenhaScanntech); }
            set { SetProperty(() => SenhaScanntech, value); }
        }

        public TextoViewModel CodigoEmpresaScanntech
        {
            get { return GetProperty(() => CodigoEmpresaScanntech); }
            set { SetProperty(() => CodigoEmpresaScanntech, value); }
        }

        public TextoViewModel NumeroLojaScanntech
        {
            get { return GetProperty(() => NumeroLojaScanntech); }
            set { SetProperty(() => NumeroLojaScanntech, value); }
        }

        public TextoViewModel Url1
        {
            get { return GetProperty(() => Url1); }
            set { SetProperty(() => Url1, value); }
        }

        public TextoViewModel Url2
        {
            get { return GetProperty(() => Url2); }
            set { SetProperty(() => Url2, value); }
        }

        public TextoViewModel Url3
        {
            get { return GetProperty(() => Url3); }
            set { SetProperty(() => Url3, value); }
        }

        public BoleanoViewModel PermitirSincronizacaoGalsazaPro
        {
            get { return GetProperty(() => PermitirSincronizacaoGalsazaPro); }
            set { SetProperty(() => PermitirSincronizacaoGalsazaPro, value); }
        }

        public TextoViewModel ApiKeyGalsazaPro
        {
            get { return GetProperty(() => ApiKeyGalsazaPro); }
            set { SetProperty(() => ApiKeyGalsazaPro, value); }
        }

        public SenhaViewModel SecretGalsazaPro
        {
            get { return GetProperty(() => SecretGalsazaPro); }
            set { SetProperty(() => SecretGalsazaPro, value); }
        }

        /// <summary>
        /// Its selection enables or disables OuvirSomAlertaNotificacaoCommand, and its selected
        /// Descricao picks the sound that is played.
        /// </summary>
        public ComboBoxViewModel SomAlertaNotificacao
        {
            get { return GetProperty(() => SomAlertaNotificacao); }
            set { SetProperty(() => SomAlertaNotificacao, value); }
        }

        public InteiroViewModel QuantidadeQuartosExibirMapaQuartos
        {
            get { return GetProperty(() => QuantidadeQuartosExibirMapaQuartos); }
            set { SetProperty(() => QuantidadeQuartosExibirMapaQuartos, value); }
        }

        public InteiroViewModel QuantidadeDiasExibirMapaQuartos
        {
            get { return GetProperty(() => QuantidadeDiasExibirMapaQuartos); }
            set { SetProperty(() => QuantidadeDiasExibirMapaQuartos, value); }
        }

        public HoraViewModel HorarioPadraoCheckOut
        {
            get { return GetProperty(() => HorarioPadraoCheckOut); }
            set { SetProperty(() => HorarioPadraoCheckOut, value); }
        }

        /// <summary>
        /// Selection is checked by ValidarTipoProduto, so only service records are accepted.
        /// </summary>
        public SelecaoProdutoServicoEmpresaViewModel ServicoPadraoHospedagem
        {
            get { return GetProperty(() => ServicoPadraoHospedagem); }
            set { SetProperty(() => ServicoPadraoHospedagem, value); }
        }
        /// <summary>
        /// Validation shared by both service selectors. A product whose ServicoEmpresa is the null
        /// object throws with a message asking for a Serviço record; any other product passes.
        /// </summary>
        private void ValidarTipoProduto(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            if (HelperObject.Is<ServicoEmpresaDtoNull>(produtoServicoEmpresa.ServicoEmpresa))
                throw new Exception("Selecione um cadastro do tipo 'Serviço'.");
        }

        /// <summary>
        /// The selector is limited to Hospedagem sequences through a parameter added in
        /// ProjectedAsViewModel.
        /// </summary>
        public SelecaoViewModel<SequenciaMovimentacaoDto> SequenciaHospedagem
        {
            get { return GetProperty(() => SequenciaHospedagem); }
            set { SetProperty(() => SequenciaHospedagem, value); }
        }

        public TextoViewModel LoginHunit
        {
            get { return GetProperty(() => LoginHunit); }
            set { SetProperty(() => LoginHunit, value); }
        }

        public SenhaViewModel SenhaHunit
        {
            get { return GetProperty(() => SenhaHunit); }
            set { SetProperty(() => SenhaHunit, value); }
        }

        public TextoViewModel CodigoHotelHunit
        {
            get { return GetProperty(() => CodigoHotelHunit); }
            set { SetProperty(() => CodigoHotelHunit, value); }
        }

        public SenhaViewModel SenhaControleFechaduras
        {
            get { return GetProperty(() => SenhaControleFechaduras); }
            set { SetProperty(() => SenhaControleFechaduras, value); }
        }

        public InteiroViewModel DiasValidadeCartaoFechadura
        {
            get { return GetProperty(() => DiasValidadeCartaoFechadura); }
            set { SetProperty(() => DiasValidadeCartaoFechadura, value); }
        }

        /// <summary>
        /// Not an editor around a DTO but a list of SituacaoQuarto. On save, only the selected
        /// item's Descricao is stored, as text.
        /// </summary>
        public Lista<SituacaoQuarto> SituacaoPadraoMapaQuartos
        {
            get { return GetProperty(() => SituacaoPadraoMapaQuartos); }
            set { SetProperty(() => SituacaoPadraoMapaQuartos, value); }
        }

        public BoleanoViewModel MostrarDiasAtrasadosGerenciamentoDiario
        {
            get { return GetProperty(() => MostrarDiasAtrasadosGerenciamentoDiario); }
            set { SetProperty(() => MostrarDiasAtrasadosGerenciamentoDiario, value); }
        }

        /// <summary>
        /// Accepts 0 to int.MaxValue. It is reset to 0 on save whenever
        /// MostrarDiasAtrasadosGerenciamentoDiario is off.
        /// </summary>
        public InteiroSemTituloViewModel DiasAtrasoGerenciamentoDiario
        {
            get { return GetProperty(() => DiasAtrasoGerenciamentoDiario); }
            set { SetProperty(() => DiasAtrasoGerenciamentoDiario, value); }
        }

        public BoleanoViewModel MostrarDiasFuturosGerenciamentoDiario
        {
            get { return GetProperty(() => MostrarDiasFuturosGerenciamentoDiario); }
            set { SetProperty(() => MostrarDiasFuturosGerenciamentoDiario, value); }
        }

        /// <summary>
        /// Same range. It is reset to 0 on save whenever MostrarDiasFuturosGerenciamentoDiario is
        /// off.
        /// </summary>
        public InteiroSemTituloViewModel DiasFuturoGerenciamentoDiario
        {
            get { return GetProperty(() => DiasFuturoGerenciamentoDiario); }
            set { SetProperty(() => DiasFuturoGerenciamentoDiario, value); }
        }

        public TextoObservacaoViewModel GoogleMapsApiKey
        {
            get { return GetProperty(() => GoogleMapsApiKey); }
            set { SetProperty(() => GoogleMapsApiKey, value); }
        }

        public BoleanoViewModel UsarImpresso40ColunasHospedagens
        {
            get { return GetProperty(() => UsarImpresso40ColunasHospedagens); }
            set { SetProperty(() => UsarImpresso40ColunasHospedagens, value); }
        }

        public BoleanoViewModel CalcularPrecoPorHoraHospedagem
        {
            get { return GetProperty(() => CalcularPrecoPorHoraHospedagem); }
            set { SetProperty(() => CalcularPrecoPorHoraHospedagem, value); }
        }

        public BoleanoViewModel UtilizarPrePagoComoDescontoHospedagem
        {
            get { return GetProperty(() => UtilizarPrePagoComoDescontoHospedagem); }
            set { SetProperty(() => UtilizarPrePagoComoDescontoHospedagem, value); }
        }

        public BoleanoViewModel VerificarAnimalEdicao
        {
            get { return GetProperty(() => VerificarAnimalEdicao); }
            set { SetProperty(() => VerificarAnimalEdicao, value); }
        }

        public TextoViewModel EmailAssinanteGuiaDaFarmacia
        {
            get { return GetProperty(() => EmailAssinanteGuiaDaFarmacia); }
            set { SetProperty(() => EmailAssinanteGuiaDaFarmacia, value); }
        }

        public SenhaViewModel SenhaAssinanteGuiaDaFarmacia
        {
            get { return GetProperty(() => SenhaAssinanteGuiaDaFarmacia); }
            set { SetProperty(() => SenhaAssinanteGuiaDaFarmacia, value); }
        }

        public SenhaViewModel SenhaAssinanteAbcFarma
        {
            get { return GetProperty(() => SenhaAssinanteAbcFarma); }
            set { SetProperty(() => SenhaAssinanteAbcFarma, value); }
        }

        /// <summary>
        /// Accepts only people whose Juridica.AdministradoraCartao is not the null object; the rule
        /// is set in ProjectedAsViewModel.
        /// </summary>
        public SelecaoValidacaoViewModel<PessoaDto> AdministradoraCartaoShipay
        {
            get { return GetProperty(() => AdministradoraCartaoShipay); }
            set { SetProperty(() => AdministradoraCartaoShipay, value); }
        }

        public TextoViewModel ObservacaoComprovanteReserva
        {
            get { return GetProperty(() => ObservacaoComprovanteReserva); }
            set { SetProperty(() => ObservacaoComprovanteReserva, value); }
        }

        public InteiroViewModel QuantidadeObjetosExibirMapaLocacoes
        {
            get { return GetProperty(() => QuantidadeObjetosExibirMapaLocacoes); }
            set { SetProperty(() => QuantidadeObjetosExibirMapaLocacoes, value); }
        }

        public InteiroViewModel QuantidadeDiasExibirMapaLocacoes
        {
            get { return GetProperty(() => QuantidadeDiasExibirMapaLocacoes); }
            set { SetProperty(() => QuantidadeDiasExibirMapaLocacoes, value); }
        }

        public HoraViewModel HorarioPadraoCheckInHunit
        {
            get { return GetProperty(() => HorarioPadraoCheckInHunit); }
            set { SetProperty(() => HorarioPadraoCheckInHunit, value); }
        }

        public SelecaoProdutoServicoEmpresaViewModel ServicoPadraoLocacao
        {
            get { return GetProperty(() => ServicoPadraoLocacao); }
            set { SetProperty(() => ServicoPadraoLocacao, value); }
        }

        public SelecaoViewModel<SequenciaMovimentacaoDto> SequenciaLocacao
        {
            get { return GetProperty(() => SequenciaLocacao); }
            set { SetProperty(() => SequenciaLocacao, value); }
        }

        public BoleanoViewModel ProtegerPdfExportadoComSenha
        {
            get { return GetProperty(() => ProtegerPdfExportadoComSenha); }
            set { SetProperty(() => ProtegerPdfExportadoComSenha, value); }
        }

        public SelecaoViewModel<ObservacaoDadoAdicionalDto> ObservacaoPadraoImpressoGenericoAnimal
        {
            get { return GetProperty(() => ObservacaoPadraoImpressoGenericoAnimal); }
            set { SetProperty(() => ObservacaoPadraoImpressoGenericoAnimal, value); }
        }

        /// <summary>
        /// Sub-model built from the whole Dto. It projects and writes back its own part of the
        /// settings.
        /// </summary>
        public DominioViewModel DominioViewModel
        {
            get { return GetProperty(() => DominioViewModel); }
            set { SetProperty(() => DominioViewModel, value); }
        }

        public BoleanoViewModel ImprimirComprovanteAbastecimento
        {
            get { return GetProperty(() => ImprimirComprovanteAbastecimento); }
            set { SetProperty(() => ImprimirComprovanteAbastecimento, value); }
        }

        public BoleanoViewModel GerarDavOsAutomaticamenteAoEfetuarCheckOut
        {
            get { return GetProperty(() => GerarDavOsAutomaticamenteAoEfetuarCheckOut); }
            set { SetProperty(() => GerarDavOsAutomaticamenteAoEfetuarCheckOut, value); }
        }

        public BoleanoViewModel SanearIMendesAutomaticamente
        {
            get { return GetProperty(() => SanearIMendesAutomaticamente); }
            set { SetProperty(() => SanearIMendesAutomaticamente, value); }
        }
        public TextoObservacaoViewModel TokenPlacaFipe
        {
            get { return GetProperty(() => TokenPlacaFipe); }
            set { SetProperty(() => TokenPlacaFipe, value); }
        }

        public BoleanoViewModel ExigirAutorizacaoTerceiro
        {
            get { return GetProperty(() => ExigirAutorizacaoTerceiro); }
            set { SetProperty(() => ExigirAutorizacaoTerceiro, value); }
        }

        public InteiroViewModel DiasValidadeCashback
        {
            get { return GetProperty(() => DiasValidadeCashback); }
            set { SetProperty(() => DiasValidadeCashback, value); }
        }
        #endregion

        #region "Metodos"
        /// <summary>
        /// Rebuilds every editor from the current Dto and from local sources. Calling it again
        /// replaces all editors with fresh ones, which drops unsaved edits. The conditional editors
        /// are skipped for builds, permissions or setups that do not apply.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            CasasDecimaisValorUnitario = new CasasDecimaisViewModel(Dto.Geral.CasasDecimaisValorUnitario, 10);
            CasasDecimaisQuantidade = new CasasDecimaisViewModel(Dto.Geral.CasasDecimaisQuantidade, 4);
            // Looks the startup task up by the name "Sistema G6". InicializacaoComWindows uses the
            // same literal, so the two must change together.
            IniciarComWindows = _agendadorDeTarefas.Existe("Sistema G6");
            // These three editors exist only on posto builds, and AtualizarDto tests
            // IsPostoCombustivel again before touching them.
            if (DadosSistema.IsPostoCombustivel)
            {
                TipoLivroMovimentacaoCombustivel = new ComboBoxViewModel(Dto.Geral.TipoLivroMovimentacaoCombustivel);
                CasasDecimaisEnviarConcentrador = new InteiroIntervaloViewModel(Dto.Geral.CasasDecimaisEnviarConcentrador, 2, 3, "* Necessário a reinicialização do Serviço do Posto");
                // The value comes from ConfiguracaoClientDto, not from Dto.Geral, so it belongs to
                // this machine. AtualizarDto saves it through
                // SetarImprimirComprovanteAbastecimento.
                ImprimirComprovanteAbastecimento = new BoleanoViewModel(new BoleanoDto{Titulo = "Imprimir comprovante de abastecimento", Valor = ConfiguracaoClientDto.ImprimirComprovanteAbastecimento}, "* Configuração específica desse computador");
            }
            // These permission checks match the ones in AtualizarDto. Keep the two sets identical,
            // or saving would reach an editor that was never built.
            if (DadosSistema.PodeExecutarFuncao<Administrador, AdministradorIndustria>())
                TipoAgendamento = new ComboBoxViewModel(Dto.Geral.TipoAgendamento);
            if (DadosSistema.PodeExecutarFuncao<Gerencial, Administrador, AdministradorIndustria>())
                ImprimirFichaCadastral40Colunas = new BoleanoViewModel(Dto.Geral.ImprimirFichaCadastral40Colunas);
            PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto = new BoleanoViewModel(Dto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto);
            VisualizarQuantidadeSaldoNaListaDeProdutosServicos = new BoleanoViewModel(Dto.Geral.VisualizarQuantidadeSaldoNaListaDeProdutosServicos);

            // Only matriz/filial setups get this editor; AtualizarDto has a null-object fallback
            // for the others.
            if (PodeMostrarConfiguracaoMatriz)
                AtualizarPrecoVendaTodasEmpresas = new BoleanoViewModel(Dto.Geral.AtualizarPrecoVendaFiliais);

            // The null-conditional calls cover the parameterless-constructor case, where the
            // sub-models do not exist.
            SomAlerta?.ProjectedAsViewModel();
            Scanntech?.ProjectedAsViewModel();
            RegistrosPorPaginaProdutoServico = new RegistrosPorPaginaViewModel(Dto.Geral.RegistrosPorPaginaProdutoServico);
            RegistrosPorPaginaPessoa = new RegistrosPorPaginaViewModel(Dto.Geral.RegistrosPorPaginaPessoa);
            LicencaParametrizaSoft = new TextoViewModel(Dto.Geral.LicencaParametrizaSoft);
            TokenParametrizaSoft = new TextoViewModel(Dto.Geral.TokenParametrizaSoft);
            NumeroRegistrosSaneamentoIMendes = new InteiroIntervaloViewModel(Dto.Geral.NumeroRegistrosSaneamentoIMendes, 1, 400);
            AccessKeyShipay = new TextoViewModel(Dto.Geral.AccessKeyShipay);
            SecretKeyShipay = new TextoViewModel(Dto.Geral.SecretKeyShipay);
            UtilizarShipayDePagar = new BoleanoViewModel(Dto.Geral.UtilizarShipayDePagar, "* As cobranças usam as credenciais Shipay cadastradas na Área do Cliente do DePagar. Não é necessário habilitar a Shipay em cada caixa.");
            AccessKeyFNRH = new TextoViewModel(Dto.Geral.AccessKeyFNRH);
            SecretKeyFNRH = new TextoViewModel(Dto.Geral.SecretKeyFNRH);
            UtilizarAmbienteHomologacaoFNRH = new BoleanoViewModel(Dto.Geral.UtilizarAmbienteHomologacaoFNRH);
            ResponsavelKeyFNRH = new TextoViewModel(Dto.Geral.ResponsavelKeyFNRH);
            EmailDePagar = new TextoViewModel(Dto.Geral.EmailDePagar);
            SenhaDePagar = new SenhaViewModel(Dto.Geral.SenhaDePagar);
            TokenDePagar = new TextoViewModel(Dto.Geral.TokenDePagar);
            QuantidadeMinimaCreditoDePagar = new InteiroViewModel(Dto.Geral.QuantidadeMinimaCreditoDePagar);
            // Opens PessoaListaView filtered to AdministradoraCartao. The validator rejects a
            // person whose Juridica.AdministradoraCartao is the null object, showing the given
            // message. The last argument is passed to SelecaoValidacaoViewModel as given.
            AdministradoraCartaoShipay = new SelecaoValidacaoViewModel<PessoaDto>(Dto.Geral.AdministradoraCartaoShipay, "PessoaListaView",
                new ValidateParameterPessoa<PessoaDto>(x => !HelperObject.Is<AdministradoraCartaoDtoNull>(x.Juridica.AdministradoraCartao), "Selecione uma pessoa do tipo 'Administradora de cartão'!", TipoPessoaCadastro.AdministradoraCartao), true);
            PermitirEnvioDeArquivosFiscaisZenrizoContabil = new BoleanoViewModel(Dto.Geral.PermitirEnvioDeArquivosFiscaisZenrizoContabil);
            TokenZenrizoContabil = new TextoViewModel(Dto.Geral.TokenZenrizoContabil);
            EmpresaRelacionadaZenrizoContabil = new TextoViewModel(Dto.Geral.EmpresaRelacionadaZenrizoContabil);
            EmailEmpresaZenrizoContabil = new TextoViewModel(Dto.Geral.EmailEmpresaZenrizoContabil);
            EmailContadorZenrizoContabil = new TextoViewModel(Dto.Geral.EmailContadorZenrizoContabil);
            // Colours are read from ConfiguracaoCores once per projection. Each TextoDto below is
            // built here only to carry a title and a value into the colour editor.
            var configuracoesCores = ConfiguracaoCores.Carregar();
            CorCadastros = new PopupColorEditViewModel(new TextoDto {Titulo = "Cor dos módulos de cadastro", Valor = configuracoesCores.CodigoCorCadastros});
            CorEntradas = new PopupColorEditViewModel(new TextoDto {Titulo = "Cor dos módulos de entrada", Valor = configuracoesCores.CodigoCorEntradas});
            CorSaidas = new PopupColorEditViewModel(new TextoDto {Titulo = "Cor dos módulos de saída", Valor = configuracoesCores.CodigoCorSaidas});
            CorFinanceiros = new PopupColorEditViewModel(new TextoDto {Titulo = "Cor dos módulos do financeiro", Valor = configuracoesCores.CodigoCorFinanceiros});
            CorAuxiliares = new PopupColorEditViewModel(new TextoDto {Titulo = "Cor dos módulos auxiliares", Valor = configuracoesCores.CodigoCorAuxiliares});
            CorIndustrias = new PopupColorEditViewModel(new TextoDto {Titulo = "Cor dos módulos de indústria", Valor = configuracoesCores.CodigoCorIndustrias});
            // When the stored code for electronic fiscal files is null, the fixed code given here
            // is shown instead. The other six colours have no such fallback.
            CorArquivosFiscaisEletronicos = new PopupColorEditViewModel(new TextoDto { Titulo = "Cor dos módulos de arquivos fiscais eletrônicos", Valor = HelperObject.IsNull(configuracoesCores.CodigoCorArquivosFiscaisEletronicos) ? "#8c1186" : configuracoesCores.CodigoCorArquivosFiscaisEletronicos });
            QuantidadeItensNotaAjusteMercadoria = new InteiroIntervaloViewModel(Dto.Geral.QuantidadeItensNotaAjusteMercadoria, 1, 990);
            PermitirSincronizacaoDeDadosScanntech = new BoleanoViewModel(Dto.Geral.PermitirSincronizacaoDeDadosScanntech);
            UsuarioScanntech = new TextoViewModel(Dto.Geral.UsuarioScanntech);
            SenhaScanntech = new SenhaViewModel(Dto.Geral.SenhaScanntech);
            CodigoEmpresaScanntech = new TextoViewModel(Dto.Geral.CodigoEmpresaScanntech);
            NumeroLojaScanntech = new TextoViewModel(Dto.Geral.NumeroLojaScanntech);
            Url1 = new TextoViewModel(Dto.Geral.Url1);
            Url2 = new TextoViewModel(Dto.Geral.Url2);
            Url3 = new TextoViewModel(Dto.Geral.Url3);
            PermitirSincronizacaoGalsazaPro = new BoleanoViewModel(Dto.Geral.PermitirSincronizacaoGalsazaPro);
            ApiKeyGalsazaPro = new TextoViewModel(Dto.Geral.ApiKeyGalsazaPro);
            SecretGalsazaPro = new SenhaViewModel(Dto.Geral.SecretGalsazaPro);
            SomAlertaNotificacao = new ComboBoxViewModel(Dto.Geral.SomAlertaNotificacao);
            QuantidadeQuartosExibirMapaQuartos = new InteiroViewModel(Dto.Geral.QuantidadeQuartosExibirMapaQuartos);
            QuantidadeDiasExibirMapaQuartos = new InteiroViewModel(Dto.Geral.QuantidadeDiasExibirMapaQuartos);
            HorarioPadraoCheckOut = new HoraViewModel(Dto.Geral.HorarioPadraoCheckOut);
            // ValidarTipoProduto runs when a record is selected and rejects records that are not
            // services.
            ServicoPadraoHospedagem = new SelecaoProdutoServicoEmpresaViewModel(Dto.Geral.ServicoPadraoHospedagem, "ProdutoServicoListaView", ValidarTipoProduto);
            SequenciaHospedagem = new SelecaoViewModel<SequenciaMovimentacaoDto>(Dto.Geral.SequenciaHospedagem, "SequenciaMovimentacaoListaView", true);
            // The added parameter makes the list view offer only Hospedagem sequences; the locação
            // selector below does the same with Locacao.
            SequenciaHospedagem.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.Hospedagem);
            LoginHunit = new TextoViewModel(Dto.Geral.LoginHunit);
            SenhaHunit = new SenhaViewModel(Dto.Geral.SenhaHunit);
            CodigoHotelHunit = new TextoViewModel(Dto.Geral.CodigoHotelHunit);
            SenhaControleFechaduras = new SenhaViewModel(Dto.Geral.SenhaControleFechaduras);
            SituacaoPadraoMapaQuartos = new Lista<SituacaoQuarto>();
            // Starts from every entry in SituacoesQuartos.Dados.
            SituacaoPadraoMapaQuartos.Adicionar(SituacoesQuartos.Dados);
            // This line and the next remove the entries whose Codigo is 7 and 5, so neither can
            // become the default.
            SituacaoPadraoMapaQuartos.Remover(SituacaoPadraoMapaQuartos.Itens.FirstOrDefault(x => x.Codigo.Equals(7)));
            SituacaoPadraoMapaQuartos.Remover(SituacaoPadraoMapaQuartos.Itens.FirstOrDefault(x => x.Codigo.Equals(5)));
            // A saved text selects the entry whose Descricao equals it exactly. With no saved
            // text, the last remaining entry is selected.
            if (!String.IsNullOrEmpty(Dto.Geral.SituacaoPadraoMapaQuartos.Valor))
                SituacaoPadraoMapaQuartos.Posicionar(x => x.Descricao.Equals(Dto.Geral.SituacaoPadraoMapaQuartos.Valor));
            else
                SituacaoPadraoMapaQuartos.PosicionarNoUltimo();
            MostrarDiasAtrasadosGerenciamentoDiario = new BoleanoViewModel(Dto.Geral.MostrarDiasAtrasadosGerenciamentoDiario);
            // The day counts accept 0 to int.MaxValue.
            DiasAtrasoGerenciamentoDiario = new InteiroSemTituloViewModel(Dto.Geral.DiasAtrasoGerenciamentoDiario, 0, int.MaxValue);
            MostrarDiasFuturosGerenciamentoDiario = new BoleanoViewModel(Dto.Geral.MostrarDiasFuturosGerenciamentoDiario);
            DiasFuturoGerenciamentoDiario = new InteiroSemTituloViewModel(Dto.Geral.DiasFuturoGerenciamentoDiario, 0, int.MaxValue);
            GoogleMapsApiKey = new TextoObservacaoViewModel(Dto.Geral.GoogleMapsApiKey, "Para utilizar os recursos de gerar rota, é necessário obter uma 'Api_key' do google maps.\nPara detalhes de como gerar uma 'Api_Key' acesse:\nhttps://developers.google.com/maps/documentation/geocoding/get-api-key?hl=pt-br");
            UsarImpresso40ColunasHospedagens = new BoleanoViewModel(Dto.Geral.UsarImpresso40ColunasHospedagens, "* Exceto ficha nacional de registro de hóspede");
            CalcularPrecoPorHoraHospedagem = new BoleanoViewModel(Dto.Geral.CalcularPrecoPorHoraHospedagem);
            UtilizarPrePagoComoDescontoHospedagem = new BoleanoViewModel(Dto.Geral.UtilizarPrePagoComoDescontoHospedagem);
            GerarDavOsAutomaticamenteAoEfetuarCheckOut = new BoleanoViewModel(Dto.Geral.GerarDavOsAutomaticamenteAoEfetuarCheckOut, "* Somente se a hospedagem não tiver gerado nenhum DAV-OS");
            ObservacaoComprovanteReserva = new TextoViewModel(Dto.Geral.ObservacaoComprovanteReserva);
            VerificarAnimalEdicao = new BoleanoViewModel(Dto.Geral.VerificarAnimalEdicao);
            EmailAssinanteGuiaDaFarmacia = new TextoViewModel(Dto.Geral.EmailAssinanteGuiaDaFarmacia);
            SenhaAssinanteGuiaDaFarmacia = new SenhaViewModel(Dto.Geral.SenhaAssinanteGuiaDaFarmacia);
            SenhaAssinanteAbcFarma = new SenhaViewModel(Dto.Geral.SenhaAssinanteAbcFarma);
            QuantidadeObjetosExibirMapaLocacoes = new InteiroViewModel(Dto.Geral.QuantidadeObjetosExibirMapaLocacoes);
            QuantidadeDiasExibirMapaLocacoes = new InteiroViewModel(Dto.Geral.QuantidadeDiasExibirMapaLocacoes);
            HorarioPadraoCheckInHunit = new HoraViewModel(Dto.Geral.HorarioPadraoCheckInHunit);
            // Shares ValidarTipoProduto with the hospedagem selector, so the same service-only
            // rule applies.
            ServicoPadraoLocacao = new SelecaoProdutoServicoEmpresaViewModel(Dto.Geral.ServicoPadraoLocacao, "ProdutoServicoListaView", ValidarTipoProduto);
            SequenciaLocacao = new SelecaoViewModel<SequenciaMovimentacaoDto>(Dto.Geral.SequenciaLocacao, "SequenciaMovimentacaoListaView", true);
            SequenciaLocacao.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.Locacao);
            ProtegerPdfExportadoComSenha = new BoleanoViewModel(Dto.Geral.ProtegerPdfExportadoComSenha, "Orientações devem ser adicionadas ao modelo de e-mail e whatsapp indicando a proteção e qual é a senha a ser utilizada.\nA senha será: 6 primeiros números do CPF/CNPJ da pessoa.\nDisponível para compartilhamento de: \nOrçamento, DAV, DAV-OS, Delivery, Pedido de compra, NF-e, NFC-e, CF-e, NFS-e, CC-e, CT-e, Boletos, Recibo, Comprovante de entrega e Pré-venda");
            ObservacaoPadraoImpressoGenericoAnimal = new SelecaoViewModel<ObservacaoDadoAdicionalDto>(Dto.Geral.ObservacaoPadraoImpressoGenericoAnimal, "ObservacaoDadoAdicionalListaView", true);
            // DominioViewModel gets the whole Dto and is projected right after it is created.
            DominioViewModel = new DominioViewModel(Dto);
            DominioViewModel.ProjectedAsViewModel();
            SanearIMendesAutomaticamente = new BoleanoViewModel(Dto.Geral.SanearIMendesAutomaticamente, "* Esta rotina será executada automaticamente a cada 3 horas para sanear os produtos alterados desde a última consulta.");
            TokenPlacaFipe = new TextoObservacaoViewModel(Dto.Geral.TokenPlacaFipe, "Para utilizar o recurso de consulta de placa via API da Placa FIPE, é necessário obter um 'Token'.\nPara assinar o serviço e ter acesso ao token acesse:\nhttps://placafipe.com.br/");
            ExigirAutorizacaoTerceiro = new BoleanoViewModel(Dto.Geral.ExigirAutorizacaoTerceiro);
            DiasValidadeCashback = new InteiroViewModel(Dto.Geral.DiasValidadeCashback, "* 0 para nunca expirar.\n** Ao definir um valor maior que 0, os cashbacks existentes terão sua validade recalculada a partir da data atual, passando a expirar após a quantidade de dias definida. Essa atualização será executada na próxima inicialização do Servidor e não poderá ser desfeita");
            // Called last, after every editor above has been assigned.
            OnAtivouEvent(true);
        }

        /// <summary>
        /// Copies editor values into the passed ConfiguracaoDto. Any other type makes it return at
        /// once, with nothing written and no side effects. Otherwise it also updates the startup
        /// task and saves colours, which happen even if the DTO is later discarded.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is ConfiguracaoDto configuracaoDto))
                return;

            configuracaoDto.Geral.CasasDecimaisValorUnitario = CasasDecimaisValorUnitario.Dto;
            configuracaoDto.Geral.CasasDecimaisQuantidade = CasasDecimaisQuantidade.Dto;
            // Creates or removes the startup task on every save, according to IniciarComWindows.
            InicializacaoComWindows();
            if (DadosSistema.IsPostoCombustivel)
            {
                configuracaoDto.Geral.TipoLivroMovimentacaoCombustivel = TipoLivroMovimentacaoCombustivel.Dto;
                configuracaoDto.Geral.CasasDecimaisEnviarConcentrador = CasasDecimaisEnviarConcentrador.Dto;
                // A machine-local setting, written through ConfiguracaoClient rather than Geral.
                configuracaoDto.ConfiguracaoClient.SetarImprimirComprovanteAbastecimento(ImprimirComprovanteAbastecimento.Valor);
            }
            if (DadosSistema.PodeExecutarFuncao<Administrador, AdministradorIndustria>())
                configuracaoDto.Geral.TipoAgendamento = TipoAgendamento.Dto;
            if (DadosSistema.PodeExecutarFuncao<Gerencial, Administrador, AdministradorIndustria>())
                configuracaoDto.Geral.ImprimirFichaCadastral40Colunas = ImprimirFichaCadastral40Colunas.Dto;
            configuracaoDto.Geral.VisualizarQuantidadeSaldoNaListaDeProdutosServicos = VisualizarQuantidadeSaldoNaListaDeProdutosServicos.Dto;
            // The fallback covers setups where the matriz-only editor was never built.
            configuracaoDto.Geral.AtualizarPrecoVendaFiliais = AtualizarPrecoVendaTodasEmpresas?.Dto ?? new BoleanoDtoNull();
            configuracaoDto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto = PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Dto;
            configuracaoDto.Geral.PermitirEnvioDeArquivosFiscaisZenrizoContabil = PermitirEnvioDeArquivosFiscaisZenrizoContabil?.Dto ?? new BoleanoDtoNull();
            // The sub-models write their own parts into the same DTO, which is passed by ref.
            SomAlerta?.AtualizarDto<ConfiguracaoDto>(ref configuracaoDto);
            Scanntech?.AtualizarDto<ConfiguracaoDto>(ref configuracaoDto);
            configuracaoDto.Geral.RegistrosPorPaginaProdutoServico = RegistrosPorPaginaProdutoServico.Dto;
            configuracaoDto.Geral.RegistrosPorPaginaPessoa = RegistrosPorPaginaPessoa.Dto;
            configuracaoDto.Geral.LicencaParametrizaSoft = LicencaParametrizaSoft.Dto;
            configuracaoDto.Geral.TokenParametrizaSoft = TokenParametrizaSoft.Dto;
            configuracaoDto.Geral.TokenParametrizaSoft = Dto.Geral.TokenParametrizaSoft;
            configuracaoDto.Geral.NumeroRegistrosSaneamentoIMendes = NumeroRegistrosSaneamentoIMendes.Dto;
            configuracaoDto.Geral.AccessKeyShipay = AccessKeyShipay.Dto;
            configuracaoDto.Geral.SecretKeyShipay = SecretKeyShipay.Dto;
            configuracaoDto.Geral.UtilizarShipayDePagar = UtilizarShipayDePagar.Dto;
            configuracaoDto.Geral.AccessKeyFNRH = AccessKeyFNRH.Dto;
            configuracaoDto.Geral.SecretKeyFNRH = SecretKeyFNRH.Dto;
            configuracaoDto.Geral.UtilizarAmbienteHomologacaoFNRH = UtilizarAmbienteHomologacaoFNRH.Dto;
            configuracaoDto.Geral.ResponsavelKeyFNRH = ResponsavelKeyFNRH.Dto;
            configuracaoDto.Geral.EmailDePagar = EmailDePagar.Dto;
            configuracaoDto.Geral.SenhaDePagar = SenhaDePagar.Dto;
            configuracaoDto.Geral.TokenDePagar = TokenDePagar.Dto;
            configuracaoDto.Geral.QuantidadeMinimaCreditoDePagar = QuantidadeMinimaCreditoDePagar.Dto;
            configuracaoDto.Geral.AdministradoraCartaoShipay = AdministradoraCartaoShipay.Dto;
            configuracaoDto.Geral.TokenZenrizoContabil = TokenZenrizoContabil.Dto;
            configuracaoDto.Geral.EmpresaRelacionadaZenrizoContabil = EmpresaRelacionadaZenrizoContabil.Dto;
            configuracaoDto.Geral.EmailEmpresaZenrizoContabil = EmailEmpresaZenrizoContabil.Dto;
            configuracaoDto.Geral.EmailContadorZenrizoContabil = EmailContadorZenrizoContabil.Dto;
            // Colours bypass the DTO. A new ConfiguracaoCores is filled from the seven colour
            // editors and saved at once, in the middle of this copy.
            ConfiguracaoCores.Criar().ComCodigoCorCadastros(CorCadastros.Valor).ComCodigoCorEntradas(CorEntradas.Valor).ComCodigoCorSaidas(CorSaidas.Valor).ComCodigoCorFinanceiros(CorFinanceiros.Valor).ComCodigoCorAuxiliares(CorAuxiliares.Valor).ComCodigoCorIndustrias(CorIndustrias.Valor).ComCodigoCorArquivosFiscaisEletronicos(CorArquivosFiscaisEletronicos.Valor).Salvar();
            // This fallback and the similar ones below store a null-object DTO when an editor was
            // not built.
            configuracaoDto.Geral.QuantidadeItensNotaAjusteMercadoria = QuantidadeItensNotaAjusteMercadoria?.Dto ?? new InteiroDtoNull();
            configuracaoDto.Geral.PermitirSincronizacaoDeDadosScanntech = PermitirSincronizacaoDeDadosScanntech.Dto;
            configuracaoDto.Geral.UsuarioScanntech = UsuarioScanntech.Dto;
            configuracaoDto.Geral.SenhaScanntech = SenhaScanntech.Dto;
            configuracaoDto.Geral.CodigoEmpresaScanntech = CodigoEmpresaScanntech.Dto;
            configuracaoDto.Geral.NumeroLojaScanntech = NumeroLojaScanntech.Dto;
            configuracaoDto.Geral.Url1 = Url1.Dto;
            configuracaoDto.Geral.Url2 = Url2.Dto;
            configuracaoDto.Geral.Url3 = Url3.Dto;
            configuracaoDto.Geral.PermitirSincronizacaoGalsazaPro = PermitirSincronizacaoGalsazaPro.Dto;
            configuracaoDto.Geral.ApiKeyGalsazaPro = ApiKeyGalsazaPro.Dto;
            configuracaoDto.Geral.SecretGalsazaPro = SecretGalsazaPro.Dto;
            configuracaoDto.Geral.SomAlertaNotificacao = SomAlertaNotificacao.Dto;
            configuracaoDto.Geral.QuantidadeQuartosExibirMapaQuartos = QuantidadeQuartosExibirMapaQuartos?.Dto ?? new InteiroDtoNull();
            configuracaoDto.Geral.QuantidadeDiasExibirMapaQuartos = QuantidadeDiasExibirMapaQuartos?.Dto ?? new InteiroDtoNull();
            configuracaoDto.Geral.HorarioPadraoCheckOut = HorarioPadraoCheckOut?.Dto ?? new DataHoraDtoNull();
            configuracaoDto.Geral.ServicoPadraoHospedagem = ServicoPadraoHospedagem.Dto;
            // Falls back to the value already in Dto.Geral rather than to a null object, so a
            // selector that was not built keeps the loaded sequence.
            configuracaoDto.Geral.SequenciaHospedagem = SequenciaHospedagem?.Dto ?? Dto.Geral.SequenciaHospedagem;
            configuracaoDto.Geral.LoginHunit = LoginHunit.Dto;
            configuracaoDto.Geral.SenhaHunit = SenhaHunit.Dto;
            configuracaoDto.Geral.CodigoHotelHunit = CodigoHotelHunit.Dto;
            configuracaoDto.Geral.SenhaControleFechaduras = SenhaControleFechaduras.Dto;
            // Stores the selected item's Descricao as plain text; on load it is matched by that
            // exact text.
            configuracaoDto.Geral.SituacaoPadraoMapaQuartos = new TextoDto {Valor = SituacaoPadraoMapaQuartos.ItemSelecionado.Descricao};
            configuracaoDto.Geral.MostrarDiasAtrasadosGerenciamentoDiario = MostrarDiasAtrasadosGerenciamentoDiario.Dto;
            // With the flag off, the day count is first set to 0 on the editor itself, so both the
            // screen and the DTO show 0. Example: flag off with 5 days entered saves 0.
            if (MostrarDiasAtrasadosGerenciamentoDiario.Dto.Valor)
            {
                configuracaoDto.Geral.DiasAtrasoGerenciamentoDiario = DiasAtrasoGerenciamentoDiario.Dto;
            }
            else
            {
                DiasAtrasoGerenciamentoDiario.Valor = 0;
                configuracaoDto.Geral.DiasAtrasoGerenciamentoDiario = DiasAtrasoGerenciamentoDiario.Dto;
            }
            configuracaoDto.Geral.MostrarDiasFuturosGerenciamentoDiario = MostrarDiasFuturosGerenciamentoDiario.Dto;
            // Same rule for future days: flag off saves 0 whatever was typed.
            if (MostrarDiasFuturosGerenciamentoDiario.Dto.Valor)
            {
                configuracaoDto.Geral.DiasFuturoGerenciamentoDiario = DiasFuturoGerenciamentoDiario.Dto;
            }
            else
            {
                DiasFuturoGerenciamentoDiario.Valor = 0;
                configuracaoDto.Geral.DiasFuturoGerenciamentoDiario = DiasFuturoGerenciamentoDiario.Dto;
            }
            configuracaoDto.Geral.GoogleMapsApiKey = GoogleMapsApiKey.Dto;
            configuracaoDto.Geral.UsarImpresso40ColunasHospedagens = UsarImpresso40ColunasHospedagens.Dto;
            configuracaoDto.Geral.CalcularPrecoPorHoraHospedagem = CalcularPrecoPorHoraHospedagem.Dto;
            configuracaoDto.Geral.UtilizarPrePagoComoDescontoHospedagem = UtilizarPrePagoComoDescontoHospedagem.Dto;
            configuracaoDto.Geral.GerarDavOsAutomaticamenteAoEfetuarCheckOut = GerarDavOsAutomaticamenteAoEfetuarCheckOut.Dto;
            configuracaoDto.Geral.VerificarAnimalEdicao = VerificarAnimalEdicao.Dto;
            configuracaoDto.Geral.EmailAssinanteGuiaDaFarmacia = EmailAssinanteGuiaDaFarmacia.Dto;
            configuracaoDto.Geral.SenhaAssinanteGuiaDaFarmacia = SenhaAssinanteGuiaDaFarmacia.Dto;
            configuracaoDto.Geral.SenhaAssinanteAbcFarma = SenhaAssinanteAbcFarma.Dto;
            configuracaoDto.Geral.ObservacaoComprovanteReserva = ObservacaoComprovanteReserva.Dto;
            configuracaoDto.Geral.QuantidadeObjetosExibirMapaLocacoes = QuantidadeObjetosExibirMapaLocacoes?.Dto ?? new InteiroDtoNull();
            configuracaoDto.Geral.QuantidadeDiasExibirMapaLocacoes = QuantidadeDiasExibirMapaLocacoes?.Dto ?? new InteiroDtoNull();
            configuracaoDto.Geral.HorarioPadraoCheckInHunit = HorarioPadraoCheckInHunit?.Dto ?? new DataHoraDtoNull();
            configuracaoDto.Geral.ServicoPadraoLocacao = ServicoPadraoLocacao.Dto;
            // Same fallback as SequenciaHospedagem: the loaded sequence is kept when the selector
            // is missing.
            configuracaoDto.Geral.SequenciaLocacao = SequenciaLocacao?.Dto ?? Dto.Geral.SequenciaLocacao;
            configuracaoDto.Geral.ProtegerPdfExportadoComSenha = ProtegerPdfExportadoComSenha.Dto;
            configuracaoDto.Geral.ObservacaoPadraoImpressoGenericoAnimal = ObservacaoPadraoImpressoGenericoAnimal.Dto;
            configuracaoDto.Geral.SanearIMendesAutomaticamente = SanearIMendesAutomaticamente.Dto;
            configuracaoDto.Geral.TokenPlacaFipe = TokenPlacaFipe.Dto;
            configuracaoDto.Geral.ExigirAutorizacaoTerceiro = ExigirAutorizacaoTerceiro.Dto;
            configuracaoDto.Geral.DiasValidadeCashback = DiasValidadeCashback.Dto;
            // DominioViewModel writes its own part before the base call.
            DominioViewModel?.AtualizarDto<ConfiguracaoDto>(ref configuracaoDto);
            // The base AtualizarDto runs last, after every field of Geral has been set.
            base.AtualizarDto(ref configuracaoDto);
        }

        /// <summary>
        /// Always true, so nothing at this level blocks saving.
        /// </summary>
        public override bool Valido => true;

        /// <summary>
        /// The list title is an empty string.
        /// </summary>
        public string ToTituloLista() => String.Empty;

        /// <summary>
        /// The form is built over the same Dto instance this view model edits.
        /// </summary>
        public IFormulario CriarFormulario() => new ConfiguracaoFormulario(Dto);
        #endregion

        /// <summary>
        /// The fixed title of the settings form.
        /// </summary>
        public string ToTituloFicha()
        {
            return "Configurações";
        }

        /// <summary>
        /// The command properties have setters so Dispose can clear them.
        /// </summary>
        public ICommand RemoverTokenParametrizaSoftCommand { get; set; }

        public ICommand RedefinirCoresCommand { get; set; }

        public ICommand GerarCredenciaisCommand { get; set; }

        public ICommand RecuperarSenhaEmpresaCommand { get; set; }

        public ICommand RecuperarSenhaContadorCommand { get; set; }

        public ICommand OuvirSomAlertaNotificacaoCommand { get; set; }

        /// <summary>
        /// Writes through a new AgendadorDeTarefas from Criar, not through the injected
        /// _agendadorDeTarefas. The task name must match the one checked in ProjectedAsViewModel,
        /// and the task is added with the executable name and the system directory constant.
        /// </summary>
        private void InicializacaoComWindows()
        {
            if (IniciarComWindows)
                AgendadorDeTarefas.Criar().Adicionar("Sistema G6", "SistemaG6.exe", ConstantesDeNomes.DiretorioSistema);
            else
                AgendadorDeTarefas.Criar().Remover("Sistema G6");
        }

        /// <summary>
        /// Drops the command references before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            OuvirSomAlertaNotificacaoCommand = null;
            RemoverTokenParametrizaSoftCommand = null;
            RedefinirCoresCommand = null;
            base.Dispose();
        }
    }
}
