/*
 * Drives a post-sale contact screen. It filters scheduled appointments by a date range and an
 * optional client, lists them, and acts on the selected appointment: it can send a templated
 * e-mail, open a WhatsApp chat, generate a DAV-OS order or show the linked sale. The search runs
 * through the callback given at construction, on a worker thread, and results enter through
 * SetarAgendamentos, which moves the list update to the main thread. Navigating to an order
 * subscribes NavigationServiceOnNavigated, which writes the order's id and number back onto the
 * selected appointment, saves it and searches again. ProjectedAsViewModel creates the subscription
 * that Dispose releases.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Prism.Regions;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    /// <summary>
    /// The base DTO is an empty sequence; the rows the screen shows and acts on live in Itens,
    /// which has its own selection.
    /// </summary>
    public class ContatoPosVendaViewModel : ViewModelDtoBase<IEnumerable<AgendamentoDto>>
    {
        /// <summary>
        /// Search callback, called with the start date truncated to midnight, the end date passed
        /// through ToFinalDia, and a person id or an empty string.
        /// </summary>
        private readonly Action<DateTime, DateTime, string> _obterAgendamentos;
        private readonly IWService _service;
        /// <summary>
        /// Selection-change subscription created in ProjectedAsViewModel and released in Dispose.
        /// </summary>
        private IDisposable _disposable;
        private readonly NavigationBase _navigation;

        /// <summary>
        /// Leaves the service, the callback, the list and every command unset, so only the other
        /// constructor gives a working instance.
        /// </summary>
        public ContatoPosVendaViewModel()
        {

        }

        public ContatoPosVendaViewModel(Action<DateTime, DateTime, string> obterAgendamentos, NavigationBase navigation) : base(Enumerable.Empty<AgendamentoDto>())
        {
            _navigation = navigation;
            _obterAgendamentos = obterAgendamentos;
            // Every remote call in this class goes through this service's Canal, naming the module
            // contract to use.
            _service = DadosSistema.GetService();
            Itens = new Lista<AgendamentoDto>();

            // Several CanExecute predicates read RelacionamentoClienteFormulario.Carregando, so
            // these commands are disabled while the form is loading.
            PesquisarCommand = new DelegateCommand(ObterAgendamentos, PodePesquisar);
            RemoverPessoaCommand = new DelegateCommand(RemoverPessoa, () => !RelacionamentoClienteFormulario.Carregando);

            EnviarEmailCommand = new AsyncCommand(EnviarEmail, PodeEnviarEmail);
            CompartilharWhatsAppCommand = new AsyncCommand(IniciarConversaWhatsApp, PodeIniciarConversaWhatsApp);

            // Both DAV-OS commands take an object parameter that the handlers ignore; they act on
            // Itens.ItemSelecionado.
            GerarDavOsCommand = new AsyncCommand<object>(GerarDavOs, PodeGerarDavOs);
            VisualizarDavOsCommand = new AsyncCommand<object>(NavegarMovimentacao, PodeNavegarMovimentacao);
        }

        public PessoaDto Pessoa
        {
            set
            {
                // Setting a person refreshes NomePessoa. Setting a PessoaDtoNull sets the name to
                // empty, and RemoverPessoaQuandoNomeApagado then finds the null object already set
                // and does nothing, which ends the chain.
                SetProperty(() => Pessoa, value, () =>
                {
                    NomePessoa = ObterNomePessoa();
                });
            }
            get { return GetProperty(() => Pessoa); }
        }

        public string NomePessoa
        {
            get { return GetProperty(() => NomePessoa); }
            // When the user erases the name text, the selected person is cleared too.
            set { SetProperty(() => NomePessoa, value, RemoverPessoaQuandoNomeApagado); }
        }

        private string ObterNomePessoa()
        {
            if (!Pessoa.IsNull() && !Pessoa.Is<PessoaDtoNull>())
                return Pessoa.Nome;

            return string.Empty;
        }

        private void RemoverPessoaQuandoNomeApagado()
        {
            // The null-object check stops a loop: Pessoa setter, empty NomePessoa, then this
            // method. Without it, a new PessoaDtoNull would be assigned on every pass.
            if (NomePessoa.IsNullOrEmpty() && Pessoa.IsNotNull() && Pessoa.IsNot<PessoaDtoNull>())
            {
                Pessoa = new PessoaDtoNull();
            }
        }

        private void RemoverPessoa()
        {
            Pessoa = new PessoaDtoNull();
        }

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        public Lista<AgendamentoDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        /// <summary>
        /// Equal dates are allowed because the end date is widened with ToFinalDia before
        /// searching. A start date later than the end date disables the search.
        /// </summary>
        public bool PodePesquisar()
        {
            return DataInicial <= DataFinal && !RelacionamentoClienteFormulario.Carregando;
        }

        public ISelecaoCommandParameter ModeloEmailCommandParameter
        {
            get
            {
                // Opens the e-mail template list; the chosen template is stored in Modelo.
                return new SelecaoCommandParameter<EmailModeloDto>("EmailModeloListaView", modelo => Modelo = modelo, true);
            }
        }

        public EmailModeloDto Modelo
        {
            get { return GetProperty(() => Modelo); }
            set
            {
                SetProperty(() => Modelo, value, () =>
                {
                    // DescricaoModelo and ModeloInformado are computed from Modelo and have no
                    // setters, so their change must be raised here for bindings to refresh.
                    RaisePropertiesChanged(() => DescricaoModelo, () => ModeloInformado);
                });
            }
        }

        public string DescricaoModelo
        {
            get
            {
                if (!Modelo.Is<EmailModeloDtoNull>() && !Modelo.IsNull())
                    return Modelo.Descricao;

                return string.Empty;
            }
        }

        public bool ModeloInformado => !string.IsNullOrEmpty(DescricaoModelo);

        /// <summary>
        /// Builds the e-mail service, registers it as the factory's current one, then sends through
        /// Create(). Any exception, including the cancellation messages thrown while building, is
        /// shown to the user. The loader is hidden on every path.
        /// </summary>
        private async Task EnviarEmail()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Enviando e-mail...");

                var email = ObterEnvioEmailService();
                EmailServiceFactory.SetCurrent(email);

                await EmailServiceFactory.Create().Enviar();

                DialogoFactory.MostrarDialogoConfirma("E-mail enviado com sucesso!");
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Reads the e-mail configuration and requires the selected appointment to reference a
        /// person. It fetches that person's main address, fills an Email from the template,
        /// optionally lets the user confirm or edit it, and then configures the SMTP sender.
        /// </summary>
        private EnvioEmailServiceFactory ObterEnvioEmailService()
        {
            var configuracaoDto = ObterConfiguracoesEmail();

            // When the configuration asks for a copy to the sender, the sender's own mailbox is
            // used as a blind copy; otherwise an empty string is passed.
            var copia = configuracaoDto.EnviarCopiaRemetente ? configuracaoDto.UsuarioEmail : string.Empty;

            var destinatario = Itens.ItemSelecionado;
            if (destinatario.PessoaReferencia.IsNullOrEmpty())
            {
                throw new Exception("Pessoa não informada nesse registro!");
            }

            // Synchronous remote lookup of the person; the recipient is the address of their main
            // e-mail.
            var emailDestino = _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(destinatario.PessoaReferencia)).EmailPrincipal.Endereco;

            var email = new Email()
                .ComAssunto(Modelo.Assunto)
                .ComCorpo(Modelo.Corpo)
                .ComEmailResposta(Modelo.EmailParaResposta)
                .ComEmailDestinatario(emailDestino);

            // The editable dialog appears when automatic sending is off or no address was found.
            // Any result other than OK throws, and EnviarEmail's catch shows the message.
            if (!configuracaoDto.EnviarEmailAutomaticamente || emailDestino.IsEmpty())
            {
                if (DialogoFactory.MostrarDialogoEmail(ref emailDestino, email, new Otus.Infraestrutura.Models.Icones.EnviarEmail()) != MessageBoxResult.OK)
                {
                    throw new Exception("O e-mail não será enviado.");
                }

                // Checked on the Email object after the dialog, because that object's recipient is
                // what AdicionarDestinatarios receives below.
                if (email.EmailDestinatario.IsNullOrEmpty())
                {
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
                }
            }

            // The copy, reply-to and sender entries all use the logged-in company's name as
            // display name. The recipient is named after the appointment's person.
            var envioEmailService = new EnvioEmailServiceFactory().SetarServidorSmtp(configuracaoDto.ServidorSmtp)
                                       .SetarAssunto(email.Assunto)
                                       .SetarEmailCopiaOculta(copia, DadosSistema.EmpresaLogada.Nome)
                                       .SetarEmailRemetenteParaResposta(email.EmailResposta, DadosSistema.EmpresaLogada.Nome)
                                       .SetarEmailRemetente(configuracaoDto.UsuarioEmail, DadosSistema.EmpresaLogada.Nome)
                                       .AdicionarDestinatarios(email.EmailDestinatario, destinatario.PessoaNome)
                                       .SetarMensagem(email.Corpo)
                                       .SetarPorta(configuracaoDto.PortaEmail)
                                       .SetarSenha(configuracaoDto.SenhaEmail)
                                       .SetarUsaSsl(configuracaoDto.UsaSsl)
                                       .SetarIgnorarCertificadoInvalido(configuracaoDto.IgnorarCertificadoInvalido);
            return envioEmailService;
        }

        private ConfiguracaoEmailDto ObterConfiguracoesEmail()
        {
            return _service.Canal<IConfiguracaoModuleService, ConfiguracaoEmailDto>(x =>
                           x.ObterConfiguracaoEmail());
        }

        /// <summary>
        /// Requires a template with a non-blank description, so Modelo and the selected appointment
        /// are in place before ObterEnvioEmailService reads them.
        /// </summary>
        private bool PodeEnviarEmail()
        {
            return !String.IsNullOrWhiteSpace(DescricaoModelo) && !RelacionamentoClienteFormulario.Carregando;
        }

        private bool PodeIniciarConversaWhatsApp()
        {
            // Null-conditional access returns false when there is no list, no selection or no
            // phone.
            return !String.IsNullOrEmpty(Itens?.ItemSelecionado?.Telefone);
        }

        private async Task IniciarConversaWhatsApp()
        {
            // Faults are handled in the continuation, and the awaited continuation task completes
            // normally, so a failed chat start is shown to the user instead of propagating.
            await WhatsAppService.Criar()
                .ComProxy(DadosSistema.ObterProxy())
                .ComTelefone(Itens?.ItemSelecionado?.Telefone)
                .ComMensagemWhatsApp(DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor)
                .IniciarConversa().ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                });
        }

        public ISelecaoCommandParameter RelatorioParameter
        {
            get
            {
                // The report's selection callback does nothing. The view gets a fixed
                // ItemModuloCreator parameter and opens only when the user holds the report
                // permission.
                var relatorioParameter = new SelecaoCommandParameter<AgendamentoDto>("RelatorioFichaView", relatorio => { }, PodeVisualizarRelatorio);
                relatorioParameter.AdicionarParametro("ItemModuloCreator", 82);
                return relatorioParameter;
            }
        }

        /// <summary>
        /// Each Pode* permission property checks one right on Agendamento against the current user.
        /// </summary>
        public bool PodeVisualizarRelatorio => DadosSistema.VerificarPermissao<Agendamento, VisualizarRelatorio>();

        public ISelecaoCommandParameter AgendamentoAtualizarParameter
        {
            get
            {
                // When the update form returns, the person filter is cleared and the list reloads
                // for all people in the range. This reload calls the callback directly on the
                // current thread, without the loader or worker thread that ObterAgendamentos uses.
                var agendamentoFichaParameter = new SelecaoCommandParameter<AgendamentoDto>("AgendamentoFichaAtualizarView", agendamento =>
                {
                    Pessoa = new PessoaDtoNull();
                    _obterAgendamentos(DataInicial.Date, DataFinal.ToFinalDia(), string.Empty);
                }, PodeEditarAgendamento);
                // The selected appointment is captured when the getter runs. ProjectedAsViewModel
                // raises this property on each selection change so the binding picks up a fresh
                // parameter.
                agendamentoFichaParameter.AdicionarParametro("AgendamentoDto", Itens.ItemSelecionado);

                return agendamentoFichaParameter;
            }
        }

        public bool PodeEditarAgendamento => DadosSistema.VerificarPermissao<Agendamento, Atualizar>();

        public ISelecaoCommandParameter AgendamentoAdicionarCommandParameter
        {
            get
            {
                var agendamentoFichaParameter = new SelecaoCommandParameter<AgendamentoDto>("AgendamentoFichaAdicionarView", agendamento =>
                {
                    Pessoa = new PessoaDtoNull();
                    _obterAgendamentos(DataInicial.Date, DataFinal.ToFinalDia(), string.Empty);
                }, PodeAdicionarAgendamento);
                return agendamentoFichaParameter;
            }
        }

        public bool PodeAdicionarAgendamento => DadosSistema.VerificarPermissao<Agendamento, Adicionar>();

        public ISelecaoCommandParameter PessoaCommandParameter
        {
            get
            {
                // The person picked from the list goes into Pessoa only if it passes
                // ValidacaoPessoa.
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", (PessoaDto pessoa) => Pessoa = pessoa, ValidacaoPessoa);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoPessoa
        {
            get
            {
                // Accepts only people whose Cliente is exactly a ClienteDto, not a derived type
                // such as a null object, and who are not the system-reserved consumer. Otherwise
                // the given message is shown.
                return new ValidateParameterPessoa<PessoaDto>(pessoaDto => pessoaDto.Cliente.IsExactlyObject<ClienteDto>() && !pessoaDto.ConsumidorReservadoSistema, "Selecione um cadastro do tipo 'Cliente'!", TipoPessoaCadastro.Todas);
            }
        }

        public ICommand PesquisarPessoaCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarPessoa); }
        }

        /// <summary>
        /// Searches by the typed name with the same validation. A single match is assigned to
        /// Pessoa; when the view must open the list, the command supplied by the view is executed
        /// with the search parameter.
        /// </summary>
        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomePessoa, TipoPessoaCadastro.Todas, pessoa => Pessoa = pessoa, parametro => navegarCommand.Execute(parametro), true, ValidacaoPessoa);
        }

        public ICommand EnviarEmailCommand { get; set; }
        public ICommand PesquisarCommand { get; set; }
        public ICommand RemoverPessoaCommand { get; set; }
        public ICommand CompartilharWhatsAppCommand { get; set; }
        public ICommand GerarDavOsCommand { get; set; }
        public ICommand VisualizarDavOsCommand { get; set; }

        /// <summary>
        /// The callback runs on a new thread so the UI stays responsive. Error display and hiding
        /// the loader are sent back through ThreadPrincipal because they touch UI.
        /// </summary>
        private void ObterAgendamentos()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            new Thread(() =>
            {
                try
                {
                    // An empty person id is sent when Pessoa is null.
                    _obterAgendamentos(DataInicial.Date, DataFinal.ToFinalDia(), Pessoa?.Id ?? string.Empty);
                }
                catch (Exception exception)
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        HelperException.ShowLastException(exception, "");
                    });
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }

            }).Start();
        }

        /// <summary>
        /// Entry point for search results. The list is cleared, refilled and positioned on the
        /// first row on the main thread, so callers on the worker thread are supported.
        /// </summary>
        public void SetarAgendamentos(IEnumerable<AgendamentoDto> agendamentosDto)
        {
            ThreadPrincipal.Executar(() =>
            {
                Itens.Limpar();
                Itens.Adicionar(agendamentosDto);
                Itens.PosicionarNoPrimeiro();
            });
        }

        /// <summary>
        /// Enabled only when a row is selected and it references a person, since GerarDavOs fetches
        /// that person.
        /// </summary>
        private bool PodeGerarDavOs(object obj)
        {
            if (Itens.Itens.Any() && Itens.IsNotNull() && Itens.ItemSelecionado.IsNotNull())
            {
                return !string.IsNullOrWhiteSpace(Itens?.ItemSelecionado?.PessoaReferencia);
            }

            return false;
        }

        private async Task GerarDavOs(object obj)
        {
            try
            {

                var viewModel = Itens.ItemSelecionado;

                // A positive DavOsGerado means an order was already generated; the user must
                // answer Yes to generate another.
                if (viewModel.DavOsGerado > 0)
                {
                    if (
                       DialogoFactory.MostrarDialogoSimNao(
                           $"Agendamento já gerou o DAV-OS {viewModel.DavOsGerado}. Deseja continuar?") !=
                        MessageBoxResult.Yes)
                    {
                        return;
                    }
                }

                // A new order movement is filled by the sale service. It then gets the
                // appointment's person and that client's payment form, and is flagged as coming
                // from an appointment.
                var movimentacaoDto = new MovimentacaoDto(TipoMovimentacao.Pedido);

                var dto = await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoBaseDto>>(service => service.AtualizarDtoAsync(movimentacaoDto));
                dto.Pessoa = _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(viewModel.PessoaReferencia));


                dto.ToDo<MovimentacaoDto>(x => x.FormaPagamento = dto.Pessoa.Cliente.FormaPagamento);

                dto.To<MovimentacaoDto>().OrigemAgendamento = true;

                // When movements require an open shift and none is open, the method returns
                // without navigating and without a message.
                if (DadosSistema.ConfiguracaoDto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Valor && !DadosSistema.TurnoAberto)
                {
                    return;
                }

                // Passes the prepared movement to the order form. The handler subscribed just
                // after picks up the saved result when navigation happens.
                _navigation
                    .Navegar("DavOsFichaAdicionarView",
                             navigationResult => { },
                             new NavigationParameters
                                 {
                                     {
                                         "MovimentacaoDto",dto
                                     }
                                 });

                _navigation.Resolucao.Reset();
                _navigation.NavigationService.Navigated += NavigationServiceOnNavigated;
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Opens the sale list filtered by the appointment's MovimentacaoReferencia, with
        /// checkboxes hidden. The reset and handler subscription run in a task started after the
        /// navigation command has executed.
        /// </summary>
        private Task NavegarMovimentacao(object obj)
        {
            try
            {
                var viewModel = Itens.ItemSelecionado;
                var parametro = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView",
                                                                             movimentacao => { }, true);
                parametro.AdicionarParametro("Identificador", viewModel.MovimentacaoReferencia);
                parametro.AdicionarParametro("OcultarCheckbox", true);
                _navigation.NavegarCommand.Execute(parametro);
                return Task.Factory.StartNew(() =>
                {
                    _navigation.Resolucao.Reset();
                    _navigation.NavigationService.Navigated += NavigationServiceOnNavigated;
                });
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Enabled only when a selected row already points to a movement.
        /// </summary>
        private bool PodeNavegarMovimentacao(object obj)
        {
            if (Itens.IsNull() || !Itens.Itens.Any())
                return false;

            var viewModel = Itens.ItemSelecionado;

            if (viewModel.IsNull())
                return false;

            return !string.IsNullOrWhiteSpace(viewModel.MovimentacaoReferencia);
        }

        /// <summary>
        /// Runs on every navigation while subscribed and acts only when the parameters carry a
        /// MovimentacaoDto. It copies the order's Id and Numero onto the selected appointment,
        /// saves it through the appointment service and reruns the search. The argument given to
        /// PesquisarCommand is ignored.
        /// </summary>
        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            try
            {
                var dto = regionNavigationEventArgs.NavigationContext.Parameters["MovimentacaoDto"] as MovimentacaoDto;

                if (dto.IsNull())
                {
                    return;
                }

                var viewModel = Itens.ItemSelecionado;
                viewModel.MovimentacaoReferencia = dto.Id;
                viewModel.DavOsGerado = dto.Numero;

                _service.Canal<IAgendamentoModuleService, Task<AgendamentoDto>>(service => ((IAtualizar<AgendamentoDto>)service).AtualizarAsync(viewModel));
                PesquisarCommand.Execute(1);
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                throw;
            }
            finally
            {
                // The handler stays attached through navigations to other views and detaches,
                // updating Resolucao, only once the URI contains "RelacionamentoCliente".
                if (regionNavigationEventArgs.NavigationContext.Uri.OriginalString.Contains("RelacionamentoCliente"))
                {
                    _navigation.Resolucao.Update();
                    _navigation.NavigationService.Navigated -= NavigationServiceOnNavigated;
                }
            }
        }

        public override void ProjectedAsViewModel()
        {
            // Re-raising the update parameter on each selection change makes it carry the newly
            // selected appointment.
            _disposable = Itens.WhenAlterouItemSelecionado.Subscribe(x =>
            {
                RaisePropertyChanged(() => AgendamentoAtualizarParameter);
            });

            // The initial range is just today, with time included; searches truncate the start to
            // midnight.
            DataInicial = DateTime.Now;
            DataFinal = DateTime.Now;
        }


        public override void Dispose()
        {
            // Releases the selection subscription before the base class cleans up.
            _disposable.Dispose();
            _disposable = null;

            base.Dispose();
        }
    }
}
