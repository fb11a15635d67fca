/*
 * Backs a paged list of person records and adds person-specific actions on top of the generic list
 * and selection base class. The constructor sets the page size and pairs each command with a
 * guard; most guards require a valid, active selected item and check permissions or functions
 * through DadosSistema. Service calls go through _service.Canal, and continuations hide the
 * loader, show faults through HelperException and marshal UI work with ThreadPrincipal.Executar.
 * Several actions navigate to another view with NavigationParameters and attach a one-shot
 * Navigated handler. When navigation comes back to PessoaListaView carrying a PessoaDto, that
 * handler adds the person to the list or refreshes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ModuleCreators;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Reports;
using Otus.Modulo.Pessoas.ViewModels.InformacoesOticas;
using Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes;
using Otus.Modulo.Pessoas.Views;
using Prism.Regions;

namespace Otus.Modulo.Pessoas.ViewModels
{
    public class PessoaListaViewModel : ListaSelecaoReferencia<PessoaDto, PessoaFichaViewModelDetalhes.Pessoas.PessoaViewModel, MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IPessoaModuleService, Pessoa>
    {
        /// <summary>
        /// Passes the names of the add and update form views to the base class, together with the
        /// active and inactive person filters.
        /// </summary>
        public PessoaListaViewModel(ISessao sessao, MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service,
            IEntityAtivosFiltroPessoa<PessoaDto, MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IPessoaModuleService> ativos, 
            IEntityInativosFiltroPessoa<PessoaDto, MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IPessoaModuleService> inativos) : base(sessao,typeof(PessoaFichaAdicionarView).Name, typeof(PessoaFichaAtualizarView).Name, service,ativos, inativos)
        {  
            // The page size comes from system data and is applied before any search runs, so the
            // first page already uses it.
            Pesquisa.To<PesquisaPaginacao>().SetarRegistrosPorPagina(DadosSistema.RegistrosPorPaginaPessoa);
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
            ConsultarCnpjCommand = new DelegateCommand(Consultar, PodeConsultar);
            ConsultarServicoCreditoCommand = new DelegateCommand(ConsultarServicoCredito, PodeConsultarServicoCredito);
            OutrasInformacoesCommand = new AsyncCommand(ObterOutrasInformacoes, PodeObterOutrasInformacoes, false);
            ImprimirFichaCadastralCommand = new DelegateCommand(ImprimirFichaCadastral, PodeImprimirFichaCadastral);
            ImprimirValoresClienteCommand = new DelegateCommand(ImprimirValoresCliente, PodeImprimirValoresCliente);
            AnonimizarCommand = new AsyncCommand(Anonimizar, PodeAnonimizar, false);
            IniciarConversaWhatsAppCommand = new AsyncCommand(IniciarConversaWhatsApp, PodeIniciarConversaWhatsApp);
            InformacaoOticaCommand = new DelegateCommand(AbrirInformacaoOtica, PodeAbrirInformacaoOtica);
        }

        /// <summary>
        /// Enables the command only when the selected person has a dedicated WhatsApp number. The
        /// cellphone and main-phone fallbacks in RetornarNumeroWhatsAppDestinatario therefore only
        /// run when that number also exists.
        /// </summary>
        private bool PodeIniciarConversaWhatsApp()
        {
            return !string.IsNullOrEmpty(
                Itens?.Selecionado?
                    .Dto?.TelefoneWhatsApp?.Numero);
        }

        /// <summary>
        /// An empty or null number means the user cancelled a dialog, so nothing is sent to the
        /// WhatsApp service. The awaited task is the ContinueWith continuation, so a fault is shown
        /// to the user instead of reaching the command.
        /// </summary>
        private async Task IniciarConversaWhatsApp()
        {
            var numeroDestinatario = RetornarNumeroWhatsAppDestinatario(Itens?.Selecionado?.Dto);
            if (string.IsNullOrEmpty(numeroDestinatario))
            {
                return;
            }

            await WhatsAppService.Criar()
                .ComProxy(DadosSistema.ObterProxy())
                .ComTelefone(numeroDestinatario)
                .ComMensagemWhatsApp(DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor)
                .ComAutoEnviar(false)
                .IniciarConversa()
                .ContinueWith(task =>
                {
                    // The continuation runs on whatever thread completes the task; only the
                    // faulted case is handled here.
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                });
        }

        /// <summary>
        /// Gathers candidate numbers: the WhatsApp number if non-empty, then every cellphone, and
        /// the main phone only when both gave nothing. After this the list has at least one entry.
        /// For example, a WhatsApp number plus two cellphones gives three entries and a combo box.
        /// A single WhatsApp number with no cellphones gives one entry, which prefills an editable
        /// text input.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario(PessoaDto dto)
        {
            var telefones = new List<TelefoneDto>();
            if (!string.IsNullOrEmpty(dto.TelefoneWhatsApp.Numero))
            {
                telefones.Add(dto.TelefoneWhatsApp);
            }

            telefones.AddRange(dto.Celulares);
            if (!telefones.Any())
            {
                telefones.Add(dto.TelefonePrincipal);
            }

            // With several candidates the user picks one; cancelling yields null through the ?.
            // access, which the caller treats as abort.
            if (telefones.Count > 1)
            {
                return DialogoFactory.MostrarDialogoComboBox<TelefoneDto>(
                        "Informe o celular com DDD e número.", "WhatsApp", telefones, "ToText")?.Numero;
            }

            var numero = string.Empty;
            if (telefones.Count == 1)
            {
                numero = telefones.FirstOrDefault().Numero;
            }

            // The text dialog edits numero by ref, so the returned value is what the user typed.
            // Any result other than OK returns null.
            if (DialogoFactory.MostrarDialogoEntradaString(ref numero, "WhatsApp", "Informe o celular com DDD e número.",
                    null, false, false, true, numero) != MessageBoxResult.OK)
            {
                return null;
            }

            return numero;
        }

        /// <summary>
        /// Shows the "more" action area when at least one of its actions (anonymize or print client
        /// values) is available. It is re-raised whenever the selection changes.
        /// </summary>
        public Visibility ExibirOpcaoMaisNasAcoesItemLista { get
            {
                return PodeAnonimizar() || PodeImprimirValoresCliente() ? Visibility.Visible : Visibility.Collapsed;
            } }

        /// <summary>
        /// Anonymization requires an active person who is not the system-reserved consumer and has
        /// natural-person data (Fisica is not the FisicaDtoNull null object), plus the specific
        /// permission.
        /// </summary>
        private bool PodeAnonimizar()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.Ativo &&
                   !Itens.Selecionado.Dto.ConsumidorReservadoSistema &&
                   Itens.Selecionado.Dto.Fisica.IsNot<FisicaDtoNull>() &&
                   DadosSistema.VerificarPermissao<Pessoa, PermitirAnonimizarPessoa>();
        }

        /// <summary>
        /// Asks for confirmation first and returns an already completed task if the user declines,
        /// so the command finishes immediately.
        /// </summary>
        private Task Anonimizar()
        {
            if (DialogoFactory.MostrarDialogoSimNao(
                    "Todos os dados do cadastro desta pessoa, como telefone, endereço e e-mail serão removidos, deseja continuar?") !=
                MessageBoxResult.Yes)
            {
                return Task.CompletedTask;
            }

            // The loader stays visible until the continuation hides it on the UI thread, whether
            // the call succeeded or failed.
            LoaderProcessoService.MostrarLoader("Processando...");
            return _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IPessoaModuleService, Task<PessoaDto>>(service => service.Anonimizar(Itens.Selecionado.Dto.Id))
                .ContinueWith(task =>
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        LoaderProcessoService.EsconderLoader();
                        
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }
                        
                        // Re-running the search from page 1 reloads the list so it shows the
                        // anonymized record.
                        Pesquisa.Contexto.PesquisarCommand.Execute(1);
                    });
                });
        }

        /// <summary>
        /// ExibirOpcaoMaisNasAcoesItemLista is computed rather than stored, so it must be re-raised
        /// here for the view to re-evaluate it on each selection change.
        /// </summary>
        protected override void SelecionadoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            base.SelecionadoOnPropertyChanged(sender, propertyChangedEventArgs);
            RaisePropertyChanged(()=> ExibirOpcaoMaisNasAcoesItemLista);
        }

        /// <summary>
        /// Reads two optional navigation parameters: a search text, and a person-type parameter
        /// whose key is the generic type name "ValidateParameterPessoa`1".
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);

            var informacaoPesquisa = navigationParameters["InformacaoPesquisa"] as string;

            // When a type is supplied, the active filter's type selector is positioned on it
            // before any search is triggered.
            if (navigationParameters["ValidateParameterPessoa`1"] is ValidateParameterPessoa<PessoaDto> tipoCadastroPessoa)
            {
                (Pesquisa.Contexto as EntityAtivoFiltroPessoa<PessoaDto, MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IPessoaModuleService>)?.Tipos?.Posicionar(
                    x => x.Value == tipoCadastroPessoa.TipoPessoaCadastro);

                // Without search text, only the listed types trigger an automatic search of page
                // 1; any other type just positions the filter. With search text, this search is
                // skipped and the text search below runs instead, so only one search runs.
                if (informacaoPesquisa.IsNullOrEmpty())
                {
                    switch (tipoCadastroPessoa.TipoPessoaCadastro)
                    {
                        case TipoPessoaCadastro.Cliente:
                        case TipoPessoaCadastro.ClienteVendedor:
                        case TipoPessoaCadastro.Fornecedor:
                        case TipoPessoaCadastro.VendedorTransportadora:
                        case TipoPessoaCadastro.VendedorTransportadoraTecnico:
                        case TipoPessoaCadastro.Usuario:
                        case TipoPessoaCadastro.UsuarioPermitirControleCaixa:
                        case TipoPessoaCadastro.TabelaPrecoMarkup:
                        case TipoPessoaCadastro.Tecnico:
                        case TipoPessoaCadastro.Paciente:
                        case TipoPessoaCadastro.OpcaoVisao:
                            {
                                Pesquisa.Contexto.PesquisarCommand.Execute(1);
                                break;
                            }
                    }
                }
            }

            // The text is set only for this one search and cleared right after, so later manual
            // searches start with an empty field.
            if (informacaoPesquisa.IsNotNullOrEmpty())
            {
                Pesquisa.Contexto.Informacao = informacaoPesquisa;
                Pesquisa.Contexto.PesquisarCommand.Execute(1);
                Pesquisa.Contexto.Informacao = string.Empty;
            }
        }

        /// <summary>
        /// The report is offered only with the report permission and an administrator function, and
        /// only when PodeSelecionar() returns false.
        /// </summary>
        private bool PodeVisualizar()
        {
            return DadosSistema.VerificarPermissao<Pessoa, VisualizarRelatorio>() &&
                   DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) && !PodeSelecionar();
        }
        /// <summary>
        /// Help text for the search box: it lists the searchable fields and shows how to combine a
        /// person type with a term.
        /// </summary>
        public string ToolTipPesquisa => "Aqui você pode pesquisar por:\nQualquer palavra do nome, telefones, documentos, bairro, município, UF, apelido\n" +
                                                "nome fantasia, campos personalizados, tipo do cadastro (Cliente, Vendedor, Transportadora...), entre outros..." +
                                    "\n\nVocê ainda pode fazer combinações de pesquisa, por exemplo:\nDigite 'cliente + 'informação'' para retornar clientes que contenham a 'informação' em qualquer campo descrito acima" +
                                    "\nDigite apenas 'fornecedor' para retornar cadastros desse tipo\nDigite 'cliente + 'município'', para retornar cadastros dos clientes do município";


        /// <summary>
        /// Maximizes the window before opening the report view and passes a VoltarAction that
        /// restores it when the user goes back.
        /// </summary>
        private void Visualizar()
        {
            Resolucao.To<ResolucaoBase>().Maximizar();

            var parameter = new NavigationParameters();
            parameter.Add("ItemModuloCreator", ItemModuloCreator.PessoaFicha);
            parameter.Add("VoltarAction", new Action(() =>
            {
                Resolucao.To<ResolucaoBase>().Restaurar();
            }));

            Navegar("RelatorioFichaView", navigationResult => { }, parameter);
        }

        private bool PodeConsultar()
        {
            return DadosSistema.VerificarPermissao<Pessoa, Adicionar>() &&
                   DadosSistema.PodeExecutarFuncao(typeof(ZenriZoMEI), typeof(Comercial), 
                       typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
        }

        /// <summary>
        /// Requires the credit-query permission and an active selected person.
        /// </summary>
        private bool PodeConsultarServicoCredito()
        {
            return DadosSistema.VerificarPermissao<ConsultaServicoCredito, Visualizar>() &&
                   Itens.IsNotNull() &&
                   Itens.SelecionadoValido && Itens.Selecionado.Dto.Ativo;
        }

        /// <summary>
        /// Hands the selected DTO and a view model built from it to the credit query view.
        /// </summary>
        private void ConsultarServicoCredito()
        {
            var parameter = new NavigationParameters();
            parameter.Add("PessoaDto", Itens.Selecionado.Dto);
            parameter.Add("ConsultaServicoCreditoViewModel", new ConsultaServicoCreditoViewModel(Itens.Selecionado.Dto));

            Navegar(nameof(PessoaFichaConsultarServicoCreditoView), navigationResult => { }, parameter);

            // Subscribes after navigating. The handler detaches itself on the next Navigated
            // event, so each run leaves at most one pending reaction. It shares the CNPJ handler,
            // so a returned "ConsultaCnpj" person is added here too.
            NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        /// <summary>
        /// Same update permission and valid-selection rule as usual, and the system-reserved
        /// consumer can never be edited.
        /// </summary>
        public override bool PodeEditar()
        {
            return DadosSistema.VerificarPermissao<Pessoa, Atualizar>() &&
                   Itens != null && Itens.SelecionadoValido &&
                   !Itens.Selecionado.Dto.ConsumidorReservadoSistema;
        }

        /// <summary>
        /// Waits synchronously on .Result for a person DTO from the service before building the
        /// CNPJ lookup view model, so the calling thread blocks until the service answers.
        /// </summary>
        private void Consultar()
        {
            var dtoTask = _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IPessoaModuleService, Task<PessoaDto>>(service => service.ObterDtoAsync());

            var parameter = new NavigationParameters();
            parameter.Add(nameof(ConsultaCnpjViewModel), new ConsultaCnpjViewModel(dtoTask.Result));

            Navegar(nameof(PessoaFichaConsultarView), consultaDtoNavigationResult => { }, parameter);

            NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        /// <summary>
        /// Unsubscribes first so the handler runs only once. It adds the person only when
        /// navigation has returned to the list view with a PessoaDto under "ConsultaCnpj".
        /// Otherwise the event is consumed with no effect.
        /// </summary>
        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            NavigationService.Navigated -= NavigationServiceOnNavigated;

            if (regionNavigationEventArgs.NavigationContext.Parameters["ConsultaCnpj"] is PessoaDto dto &&
                regionNavigationEventArgs.Uri.OriginalString == nameof(PessoaListaView))
            {
                Adicionar(dto);
            }
        }

        /// <summary>
        /// The optical view gets a new list of the patient's optical records sorted newest
        /// DataEmissao first, the person DTO and this list view model.
        /// </summary>
        private void AbrirInformacaoOtica()
        {
            var dto = Itens.ObterDtoItemSelecionado();

            var parameter = new NavigationParameters();
            parameter.Add(nameof(InformacaoOticaViewModel), new InformacaoOticaViewModel(
                new List<InformacaoOticaDto>(dto.Fisica.Paciente.InformacoesOticas.OrderByDescending(x => x.DataEmissao)), dto, this, null));

            parameter.Add("Pessoa", dto);
            Navegar(nameof(InformacaoOticaFichaView), navigationResult => { }, parameter);

            // One-shot handler: when the optical view returns to the list with an updated person,
            // that item is refreshed in place rather than added.
            NavigationService.Navigated += NavigationServiceOnNavigatedInformacaoOtica;
        }

        private void NavigationServiceOnNavigatedInformacaoOtica(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            NavigationService.Navigated -= NavigationServiceOnNavigatedInformacaoOtica;

            if (regionNavigationEventArgs.NavigationContext.Parameters["InformacaoOtica"] is PessoaDto dto &&
                regionNavigationEventArgs.Uri.OriginalString == nameof(PessoaListaView))
            {
                Itens.Atualizar(dto);
            }
        }

        /// <summary>
        /// Besides the optical-business flag and an active, non-reserved selection, both Fisica and
        /// Paciente must not be their null-object types. That is what lets AbrirInformacaoOtica
        /// dereference dto.Fisica.Paciente directly.
        /// </summary>
        private bool PodeAbrirInformacaoOtica()
        {
            return DadosSistema.IsOtica && Itens.IsNotNull() &&
                   Itens.SelecionadoValido && Itens.Selecionado.Dto.Ativo &&
                   !Itens.Selecionado.Dto.ConsumidorReservadoSistema &&
                   Itens.Selecionado.Dto.Fisica.IsNot<FisicaDtoNull>() &&
                   Itens.Selecionado.Dto.Fisica.Paciente.IsNot<PacienteDtoNull>();
        }

        /// <summary>
        /// Sends the locally selected DTO to the service and returns the service's refreshed copy
        /// instead of the in-memory one.
        /// </summary>
        protected override async Task<PessoaDto> ObterDtoItemSelecionado()
        {
            return await _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IPessoaModuleService, Task<PessoaDto>>(service => service.AtualizarDtoAsync(Itens.ObterDtoItemSelecionado()));
        }

        /// <summary>
        /// Requires an administrator function, the permission to view other information and an
        /// active selected person.
        /// </summary>
        private bool PodeObterOutrasInformacoes()
        {
            return DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
                DadosSistema.VerificarPermissao<Pessoa, VisualizarOutrasInformacoes>() &&
                Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.Ativo;
        }

        /// <summary>
        /// The loader is hidden on the continuation's thread before UI work is marshaled. On
        /// success, the fetched data and the selected DTO are handed to the other-information view
        /// through navigation.
        /// </summary>
        private async Task ObterOutrasInformacoes()
        {
            LoaderProcessoService.MostrarLoader("Outras informações");

            await _service.Canal<IPessoaOutrasInformacoesModuleService, Task<PessoaOutrasInformacoesDto>>(service => service.ObterOutrasInformacoes(Itens.Selecionado.Dto.Id))
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();
                    ThreadPrincipal.Executar(() =>
                    {
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }

                        Navegar(nameof(PessoasOutrasInformacoesFichaView), navigationResult => { },
                            new NavigationParameters
                            {
                                {
                                    nameof(PessoasOutrasInformacoesViewModel),
                                    new PessoasOutrasInformacoesViewModel(task.Result, Itens.Selecionado.Dto)
                                }
                            });
                    });
                });
        }

        /// <summary>
        /// Mirrors the print guard for binding; nothing here raises a change notification for it.
        /// </summary>
        public virtual bool ImprimirFichaCadastralVisivel => PodeImprimirFichaCadastral();

        /// <summary>
        /// A configuration flag chooses between the 40-column layout and the standard cadastral
        /// form; both print the selected person and open a preview.
        /// </summary>
        private void ImprimirFichaCadastral()
        {
            if (DadosSistema.ConfiguracaoDto.Geral.ImprimirFichaCadastral40Colunas.Valor)
            {
                new FichaCadastral40Colunas
                {
                    ParametrosImpressaoDireta = new Parametros {Objeto = Itens.Selecionado.Dto}
                }.Processar().ShowPreviewDialog();
            }
            else
            {
                new FichaCadastral
                {
                    ParametrosImpressaoDireta = new Parametros {Objeto = Itens.Selecionado.Dto}
                }.Processar().ShowPreviewDialog();
            }
        }

        /// <summary>
        /// Requires an active selected person and a management or administrator function.
        /// </summary>
        private bool PodeImprimirFichaCadastral()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.Ativo &&
                   DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
        }

        /// <summary>
        /// Any exception from the permission check, the balance query or report generation is
        /// caught and shown, so the command never throws.
        /// </summary>
        private void ImprimirValoresCliente()
        {
            try
            {
                // A null result from the permission check means permission was not granted, and
                // the method returns without printing.
                if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<Pessoa, PermitirVisualizarEOuImprimirValoresPessoa>() is null)
                {
                    return;
                }

                // Synchronous service call for the outstanding balance, combined with the cashback
                // total stored on the client DTO.
                var saldoDevedor = _service.Canal<IRecebimentoModuleService, decimal>(service => service.ObterSaldoDevedor(Itens.Selecionado.Dto.Id));
                
                var totalCashback = Itens.Selecionado.Dto.Cliente.TotalCashback;
                // Builds the narrow-receipt report using the configured left margin and roll-paper
                // setting from system data.
                new RelatorioValoresCliente79Mm80Mm(Itens.Selecionado.Dto, saldoDevedor,
                        totalCashback, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
                    .Processar().ShowPreviewDialog();
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Has no permission check, because the permission is verified when the command executes.
        /// </summary>
        private bool PodeImprimirValoresCliente()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido &&
                   Itens.Selecionado.Dto.Ativo &&
                   !Itens.Selecionado.Dto.ConsumidorReservadoSistema;
        }

        /// <summary>
        /// Command properties bound by the view; the constructor assigns each one together with its
        /// guard.
        /// </summary>
        public ICommand VisualizarRelatorioCommand { get; set; }
        public ICommand ConsultarCnpjCommand { get; set; }
        public ICommand ConsultarServicoCreditoCommand { get; set; }
        public ICommand OutrasInformacoesCommand { get; set; }
        public ICommand ImprimirFichaCadastralCommand { get; set; }
        public ICommand ImprimirValoresClienteCommand { get; set; }
        public ICommand AnonimizarCommand { get; set; }
        public ICommand IniciarConversaWhatsAppCommand { get; set; }
        public ICommand InformacaoOticaCommand { get; set; }
    }
}
