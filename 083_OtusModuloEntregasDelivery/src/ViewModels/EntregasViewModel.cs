/*
 * Drives a WPF screen that lists delivery orders filtered by a selected delivery status, loads
 * them in pages of seven as the user scrolls, and moves the selected order between statuses
 * through remote delivery service calls. Each change of the selected order recomputes the Pode*
 * flags, and the commands' can-execute checks return those flags. Every status change follows the
 * same order: call the service, reset paging and clear the list, reload, then collapse the details
 * panel. The same object also hosts a new-delivery form (CadastroRota, with IsLista false while it
 * is open), which the user can open or which is prefilled from a captured GerarEntregaRestaurante
 * event after the first load in ProjectedAsViewModel. Orders can also be printed a configured
 * number of times or sent as a PDF with a status message over WhatsApp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.EntregasDelivery.ViewModels
{
    /// <summary>
    /// Screen state lives in bindable properties read and written through GetProperty/SetProperty,
    /// which raise change notifications for the bound view; the base type gets object as its DTO
    /// type argument.
    /// </summary>
    public class EntregasViewModel : ViewModelDtoBase<object>
    {
        /// <summary>
        /// Channel used for the remote calls in this class; Canal takes the service contract type
        /// and, where a result is needed, the result type, and runs the lambda against that
        /// contract.
        /// </summary>
        private readonly IWService _service;

        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly ISessaoService _sessaoService;
        private readonly IEventPublisher _eventPublisher;
        private readonly INotificacao _notificacao;

        public ICommand MostrarDetalhesCommand { get; set; }
        public ICommand AtualizarListaCommand { get; set; }
        public ICommand GerarRotaCommand { get; set; }
        public ICommand CancelarEntregaCommand { get; set; }
        public ICommand ConcluirEntregaCommand { get; set; }
        public ICommand ImprimirPedidoCommand { get; set; }
        public ICommand IncluirEntregaCommand { get; set; }
        public ICommand GravarEntregaCommand { get; set; }
        public ICommand CancelarCadastroEntregaCommand { get; set; }
        public ICommand GravarPessoaCommand { get; set; }
        public ICommand ScrollChangedCommand { get; set; }
        public ICommand CtrlFCommand { get; set; }
        public ICommand VoltarAguardandoEntregaCommand { get; set; }
        public ICommand IniciarConversaWhatsAppCommand { get; set; }
        /// <summary>
        /// One-based page number sent in each search; InicializarPropriedades sets it back to 1 and
        /// ScrollChanged is the only place in this class that advances it.
        /// </summary>
        public short Pagina { get; protected set; } = 1;
        public bool FocoInformacaoPesquisa { get => GetProperty(() => FocoInformacaoPesquisa); set => SetProperty(() => FocoInformacaoPesquisa, value); }
    public string InformacaoPesquisa { get => GetProperty(() => InformacaoPesquisa); set => SetProperty(() => InformacaoPesquisa, value); }

        /// <summary>
        /// Creates both lists empty and wires every command; commands built with a second delegate
        /// take their enabled state from the Pode* flags or IsLista, so they stay disabled until a
        /// selection or mode change sets those. Nothing is loaded here; the first load happens in
        /// ProjectedAsViewModel.
        /// </summary>
        public EntregasViewModel(IWService service, IImpressoraNaoFiscalService impressoraNaoFiscalService,
            ISessaoService sessaoService, IEventPublisher eventPublisher, INotificacao notificacao)
        {
            _service = service;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _sessaoService = sessaoService;
            _eventPublisher = eventPublisher;
            _notificacao = notificacao;
            Pedidos = new Lista<EntregaViewModel>();
            SituacaoEntrega = new Lista<SituacaoEntregaDto>();
            AtualizarListaCommand = new AsyncCommand(ComandoAtualizarLista);
            MostrarDetalhesCommand = new DelegateCommand(MostrarDetalhes);
            GerarRotaCommand = new DelegateCommand<object>(GerarRota, PodeGerarRota);
            CancelarEntregaCommand = new DelegateCommand<object>(CancelarEntrega, PodeCancelarEntrega);
            ConcluirEntregaCommand = new DelegateCommand<object>(ConcluirEntrega, PodeConcluirEntrega);
            ImprimirPedidoCommand = new DelegateCommand<object>(Imprimir, PodeImprimirEntrega);
            // Hooked before any order exists, so every later change of the selected order
            // recomputes the status flags.
            Pedidos.AlterouItemSelecionadoEvent += PedidosOnAlterouItemSelecionadoEvent;
            IncluirEntregaCommand = new DelegateCommand(AdicionarEntrega, PodeAdicionarEntrega);
            GravarEntregaCommand = new DelegateCommand(GravarEntrega, PodeGravarEntrega);
            CancelarCadastroEntregaCommand = new DelegateCommand(CancelarCadastroEntrega, PodeCancelarCadastroEntrega);
            IsLista = true;
            // The subscription handle is kept so Dispose can end it; the handler only stores the
            // payload, which PreencherDadosRestaurante consumes later.
            _eventoRestaurante = _eventPublisher.GetEvent<GerarEntregaRestaurante>(AdicionarEntregaRestaurante);
            GravarPessoaCommand = new DelegateCommand(GravarPessoa, PodeGravarPessoa);
            ScrollChangedCommand = new DelegateCommand<object>(ScrollChanged);
            // Toggles instead of setting true, so each Ctrl+F changes the value and the view gets
            // a notification even if focus had already been requested.
            CtrlFCommand = new DelegateCommand(() => { FocoInformacaoPesquisa = !FocoInformacaoPesquisa; });
            VoltarAguardandoEntregaCommand = new DelegateCommand<object>(VoltarAguardandoEntrega, PodeVoltarAguardandoEntrega);
            IniciarConversaWhatsAppCommand = new AsyncCommand<object>(IniciarConversaWhatsApp, PodeIniciarConversaWhatsApp);
        }

        /// <summary>
        /// Full refresh: resets to page 1 and clears the list before loading, and clears the search
        /// text only after the load finishes, so the current text still filters this load.
        /// </summary>
        private Task ComandoAtualizarLista()
        {
            InicializarPropriedades();
            return AtualizarLista().ContinueWith(a => InformacaoPesquisa = string.Empty);
        }

        /// <summary>
        /// Infinite scroll: loads the next page when the user scrolls down and the bottom of the
        /// viewport is within one unit of the content end. The count check stops requests once a
        /// page came back short: with TotalRegistros at 7 on page 1, 7 &gt;= 7*1 so page 2 is
        /// loaded; at 10 on page 2, 10 &gt;= 14 fails and no page 3 is requested.
        /// </summary>
        public async void ScrollChanged(object obj)
        {
            if (obj is ScrollChangedEventArgs scrollChangedEventArgs)
                if (scrollChangedEventArgs.VerticalChange > 0)
                    if (Math.Abs(scrollChangedEventArgs.VerticalOffset + scrollChangedEventArgs.ViewportHeight -
                                 scrollChangedEventArgs.ExtentHeight) < 1)
                        if (TotalRegistros >= NumeroRegistrosPorPagina * Pagina)
                        {
                            Pagina++;
                            // Nothing is cleared on this path, so the fetched page is added to the
                            // orders already shown.
                            await AtualizarLista();
                        }
        }

        /// <summary>
        /// Page size sent as Tamanho in every search and used by ScrollChanged to decide whether
        /// another page may exist.
        /// </summary>
        public short NumeroRegistrosPorPagina => 7;

        /// <summary>
        /// Count used by the page check in ScrollChanged, read from Pedidos.Numero.
        /// </summary>
        public long TotalRegistros => Pedidos.Numero;

        /// <summary>
        /// Saving the customer needs three things to pass: this view model's own validation, the
        /// form's address validation and a non-empty CEP. A missing CadastroRota or address yields
        /// false.
        /// </summary>
        private bool PodeGravarPessoa()
        {
            if (Valid)
                if (CadastroRota?.Endereco?.Valid ?? false)
                    if (!string.IsNullOrEmpty(CadastroRota?.Endereco?.Cep ?? string.Empty))
                        return true;

            return false;
        }

        /// <summary>
        /// Saves the customer typed on the route form. It loads the existing person when the form
        /// has a client id; otherwise it builds a new one with fixed classification, gender and
        /// operation indicator codes. It then overwrites name, main address and phone from the
        /// form, and IsTransient on the result chooses between AdicionarAsync and AtualizarAsync.
        /// Being async void, any failure is caught here and shown in a dialog, since no caller can
        /// observe it.
        /// </summary>
        private async void GravarPessoa()
        {
            try
            {
                PessoaDto pessoa;
                if (!CadastroRota.IdCliente.IsNullOrEmpty())
                    pessoa = _service.Canal<IPessoaModuleService, PessoaDto>(service =>
                        service.ObterPessoaPorId(CadastroRota.IdCliente));
                else
                    pessoa = new PessoaDto
                    {
                        Id = CadastroRota.IdCliente.ToStringOrEmpty(),
                        Classificacao = new ClassificacaoDto { Codigo = 6 },
                        Fisica = { Genero = new GeneroDto { Codigo = 0 } },
                        IndicadorOperacao = new CodigoDescricaoDto { Codigo = -1, Descricao = "Não definido" }
                    };

                pessoa.Nome = CadastroRota.Cliente;
                pessoa.EnderecoPrincipal = new EnderecoDto
                {
                    Bairro = CadastroRota.Endereco.Bairro,
                    Cep = CadastroRota.Endereco.Cep,
                    Numero = CadastroRota.Endereco.Numero,
                    Logradouro = CadastroRota.Endereco.Logradouro,
                    Complemento = CadastroRota.Endereco.Complemento,
                    Municipio = CadastroRota.Endereco.Municipio
                };
                // An empty phone puts a TelefoneDtoNull in place of a null reference, so the main
                // phone is replaced rather than kept.
                pessoa.TelefonePrincipal = !string.IsNullOrEmpty(CadastroRota.Telefone) ? new TelefoneDto { Numero = CadastroRota.Telefone } : new TelefoneDtoNull();

                if (pessoa.IsTransient())
                {
                    await _service.Canal<IPessoaModuleService, Task<PessoaDto>>(service => service.AdicionarAsync(pessoa));
                    _notificacao.MostrarNotificacao($"Pessoa cadastrada com sucesso!");
                }
                else
                {
                    await _service.Canal<IPessoaModuleService, Task<PessoaDto>>(service => service.AtualizarAsync(pessoa));
                    _notificacao.MostrarNotificacao($"Pessoa atualizada com sucesso!");
                }
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, false);
            }
        }

        private void PedidosOnAlterouItemSelecionadoEvent(object sender, EntregaViewModel entregaViewModel)
        {
            AtualizarSituacoesDeEntrega();
        }

        /// <summary>
        /// Recomputes which actions apply to the selected order from its status code and from
        /// whether an entregador is picked. With code 2 and an entregador picked: PodeEntregar
        /// false, PodeCancelar true, PodeVoltarAguardando true, PodeConcluir true, PodeImprimir
        /// true, IsCancelado false. With no selection the == tests are false but the lifted !=
        /// tests are true, so PodeImprimir becomes true while PodeConcluir stays false through the
        /// entregador check.
        /// </summary>
        private void AtualizarSituacoesDeEntrega()
        {
            var possuiEntregadorSelecionado = Pedidos.ItemSelecionado?.Entregadores?.PossuiItemSelecionado ?? false;
            PodeEntregar = Pedidos.ItemSelecionado?.EntregaDelivery.SituacaoEntrega.Codigo == 1 && possuiEntregadorSelecionado;
            PodeCancelar = Pedidos.ItemSelecionado?.EntregaDelivery.SituacaoEntrega.Codigo == 2 ||
                           Pedidos.ItemSelecionado?.EntregaDelivery.SituacaoEntrega.Codigo == 1;
            PodeVoltarAguardando = Pedidos.ItemSelecionado?.EntregaDelivery.SituacaoEntrega.Codigo == 2;
            PodeConcluir = Pedidos.ItemSelecionado?.EntregaDelivery.SituacaoEntrega.Codigo != 3 &&
                           Pedidos.ItemSelecionado?.EntregaDelivery.SituacaoEntrega.Codigo != 4 &&
                           possuiEntregadorSelecionado;
            PodeImprimir = Pedidos.ItemSelecionado?.EntregaDelivery.SituacaoEntrega.Codigo != 4;
            IsCancelado = Pedidos.ItemSelecionado?.EntregaDelivery.SituacaoEntrega.Codigo == 4;
        }

        /// <summary>
        /// The can-execute checks for the order commands just return the flags that
        /// AtualizarSituacoesDeEntrega last computed.
        /// </summary>
        private bool PodeCancelarEntrega(object obj)
        {
            return PodeCancelar;
        }

        /// <summary>
        /// Cancels after asking for a justification; any dialog result other than OK leaves the
        /// order untouched. The motivo text comes back through the ref argument and is passed to
        /// the service as typed.
        /// </summary>
        private async void CancelarEntrega(object obj)
        {
            var motivo = string.Empty;
            if (DialogoFactory.MostrarDialogoEntradaString(
                    ref motivo,
                    "Observação",
                    "Informe uma justificativa para cancelar a entrega selecionada.",
                    null,
                    false,
                    false,
                    true,
                    null,
                    false,
                    true) == MessageBoxResult.OK)
            {
                try
                {
                    var entregaDelivery = (obj as EntregaViewModel)?.EntregaDelivery;
                    if (entregaDelivery == null) return;
                    // The server change comes first; the list is then cleared and reloaded from
                    // page 1 so it reflects the server state for the current status filter, and
                    // EstadoDaAnimacao 0 closes the details panel.
                    SetarCancelado(entregaDelivery.Id, motivo);
                    InicializarPropriedades();
                    await AtualizarLista();
                    EstadoDaAnimacao = 0;
                }
                catch (Exception ex)
                {
                    HelperException.ShowLastException(ex);
                }
            }
        }

        private bool PodeVoltarAguardandoEntrega(object obj)
        {
            return PodeVoltarAguardando;
        }

        /// <summary>
        /// Sends the order back to the waiting status, using the same call, reset, reload and
        /// collapse sequence as the other status changes, with errors shown through
        /// HelperException.
        /// </summary>
        private async void VoltarAguardandoEntrega(object obj)
        {
            try
            {
                var entregaDelivery = (obj as EntregaViewModel)?.EntregaDelivery;
                if (entregaDelivery == null) return;
                SetarAguardando(entregaDelivery.Id);
                InicializarPropriedades();
                await AtualizarLista();
                EstadoDaAnimacao = 0;
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Shared reset before every full reload: page back to 1, selection moved to the first
        /// position, then the items removed. The next AtualizarLista therefore starts from an empty
        /// list instead of adding to it.
        /// </summary>
        private void InicializarPropriedades()
        {
            Pagina = 1;
            Pedidos.PosicionarNoPrimeiro();
            Pedidos.Limpar();
        }

        private bool PodeGerarRota(object obj)
        {
            return PodeEntregar;
        }

        /// <summary>
        /// Marks the order as out for delivery with the entregador picked in that order's own
        /// Entregadores list; PodeGerarRota allows this only for status code 1 with an entregador
        /// picked.
        /// </summary>
        private async void GerarRota(object obj)
        {
            try
            {
                var pedidoViewModel = obj as EntregaViewModel;
                // An argument that is not an EntregaViewModel, or an order without delivery data,
                // ends the command without any message.
                if (pedidoViewModel.IsNull()) return;
                var entregaDelivery = pedidoViewModel.EntregaDelivery;
                if (entregaDelivery == null) return;
                SetarSaiuParaEntrega(entregaDelivery.Id, pedidoViewModel.Entregadores.ItemSelecionado);
                InicializarPropriedades();
                await AtualizarLista();
                EstadoDaAnimacao = 0;
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
            }
        }

        private bool PodeConcluirEntrega(object obj)
        {
            return PodeConcluir;
        }

        /// <summary>
        /// Concludes the order with its picked entregador; PodeConcluir allows this for any status
        /// other than 3 and 4 once an entregador is picked.
        /// </summary>
        private async void ConcluirEntrega(object obj)
        {
            try
            {
                var pedidoViewModel = obj as EntregaViewModel;
                if (pedidoViewModel.IsNull()) return;
                var entregaDelivery = pedidoViewModel.EntregaDelivery;
                if (entregaDelivery == null) return;
                SetarConcluido(entregaDelivery.Id, pedidoViewModel.Entregadores.ItemSelecionado);
                InicializarPropriedades();
                await AtualizarLista();
                EstadoDaAnimacao = 0;
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Prints the order once per configured copy in NumeroViasDelivery, so a value of 0 or less
        /// prints nothing. One ImpressaoPedidoService, built with the order's freight and the
        /// current session, is reused for each copy.
        /// </summary>
        private void Imprimir(object obj)
        {
            try
            {
                var entregaDeliveryDto = (obj as EntregaViewModel)?.EntregaDelivery;
                if (entregaDeliveryDto == null)
                    return;
                var impressaoPedidoService = new ImpressaoPedidoService(_service, entregaDeliveryDto,
                    entregaDeliveryDto.TotalFrete, _sessaoService.Sessao, _impressoraNaoFiscalService);
                for (var i = 0;
                    i < DadosSistema.ConfiguracaoDto.Saida.NumeroViasDelivery.Valor;
                    i++)
                    impressaoPedidoService.ImprimirPedido();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        private bool PodeImprimirEntrega(object obj)
        {
            return PodeImprimir;
        }

        /// <summary>
        /// Each status wrapper opens the channel to IDeliveryModuleService and makes one call; the
        /// calling commands reload the list afterwards to show the result.
        /// </summary>
        private void SetarCancelado(string id, string motivo)
        {
            _service.Canal<IDeliveryModuleService>(service => service.SetarCancelado(id, motivo));
        }

        private void SetarAguardando(string id)
        {
            _service.Canal<IDeliveryModuleService>(service => service.SetarAguardando(id));
        }

        private void SetarSaiuParaEntrega(string id, PessoaDto entregador)
        {
            _service.Canal<IDeliveryModuleService>(service => service.SetarSaiuEntrega(id, entregador));
        }

        private void SetarConcluido(string id, PessoaDto entregador)
        {
            _service.Canal<IDeliveryModuleService>(service => service.SetarConcluido(id, entregador));
        }

        /// <summary>
        /// Toggles the details panel between states 0 and 1; the status-change commands force it
        /// back to 0.
        /// </summary>
        private void MostrarDetalhes()
        {
            EstadoDaAnimacao = EstadoDaAnimacao == 1 ? 0 : 1;
        }

        /// <summary>
        /// Loads one page of orders for the selected status and search text. It fetches the
        /// entregador list first, builds the search from Pagina and NumeroRegistrosPorPagina, and
        /// wraps each returned order in an EntregaViewModel with its own copy of that list. It does
        /// not clear Pedidos itself; callers that want a fresh list call InicializarPropriedades
        /// first. The loader overlay is shown at the start and hidden after the awaited
        /// continuation returns.
        /// </summary>
        private async Task AtualizarLista()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            var entregadores = await _service.Canal<IDeliveryModuleService, Task<IEnumerable<PessoaDto>>>(
                service => service.ObterEntregadoresAsync());
            var pesquisa = new PesquisaDto
            {
                Informacao = new TextoNumericoDto
                {
                    Texto = InformacaoPesquisa
                        .ToStringEmptyWhenNull()
                },
                Pagina = Pagina,
                Tamanho = NumeroRegistrosPorPagina
            };
            // Needs a selected status; ProjectedAsViewModel positions SituacaoEntrega on its first
            // item before the first load.
            await _service.Canal<IDeliveryModuleService, Task<IEnumerable<EntregaDeliveryDto>>>(x =>
                x.ObterEntregasPorSituacaoAsync(SituacaoEntrega.ItemSelecionado.Codigo, pesquisa))
                .ContinueWith(task =>
                {
                    if (task.IsFaulted) HelperException.ShowLastException(task.Exception);

                    // This continuation is not tied to the UI thread, so the bound Pedidos
                    // collection is changed through ThreadPrincipal.Executar, and the selection
                    // then moves to the first order.
                    ThreadPrincipal.Executar(() =>
                    {
                        Pedidos.AdicionarSemPosicionar(task.Result
                            .Select(x => new EntregaViewModel(_service, _sessaoService, _impressoraNaoFiscalService, x,
                                x.Entregador, entregadores.ToList(), _eventPublisher, _notificacao)));
                        Pedidos.PosicionarNoPrimeiro();
                    });
                });
            LoaderProcessoService.EsconderLoader();
        }

        /// <summary>
        /// Runs when the view model is shown. It fills the status list from SituacoesEntrega.Dados
        /// and selects the first entry, then hooks the status handler so this initial positioning
        /// cannot start a second load. It loads the first page, and only then applies any pending
        /// restaurant delivery, which needs the loaded Pedidos to find a matching waiting order.
        /// </summary>
        public override async void ProjectedAsViewModel()
        {
            SituacaoEntrega.Adicionar(SituacoesEntrega.Dados);
            SituacaoEntrega.PosicionarNoPrimeiro();
            SituacaoEntrega.AlterouItemSelecionadoEvent += SituacaoEntregaOnAlterouItemSelecionadoEvent;
            // The entregador selector is shown only when the status description, lowered, contains
            // "aguardando".
            MostrarComboEntregador = SituacaoEntrega.ItemSelecionado.Descricao.ToLower().Contains("aguardando");
            await AtualizarLista();
            PreencherDadosRestaurante();
        }

        /// <summary>
        /// Changing the status filter starts over from page 1 with an empty list, then updates the
        /// entregador selector visibility from the new status.
        /// </summary>
        private async void SituacaoEntregaOnAlterouItemSelecionadoEvent(object sender,
            SituacaoEntregaDto codigoDescricaoDto)
        {
            InicializarPropriedades();
            await AtualizarLista();
            MostrarComboEntregador = codigoDescricaoDto.Descricao.ToLower().Contains("aguardando");
        }

        public Lista<SituacaoEntregaDto> SituacaoEntrega
        {
            get => GetProperty(() => SituacaoEntrega);
            set => SetProperty(() => SituacaoEntrega, value);
        }

        public Lista<EntregaViewModel> Pedidos
        {
            get => GetProperty(() => Pedidos);
            set => SetProperty(() => Pedidos, value);
        }

        public int EstadoDaAnimacao
        {
            get => GetProperty(() => EstadoDaAnimacao);
            set => SetProperty(() => EstadoDaAnimacao, value);
        }

        public bool PodeEntregar { get => GetProperty(() => PodeEntregar); set => SetProperty(() => PodeEntregar, value); }
    public bool PodeCancelar { get => GetProperty(() => PodeCancelar); set => SetProperty(() => PodeCancelar, value); }
    public bool PodeConcluir { get => GetProperty(() => PodeConcluir); set => SetProperty(() => PodeConcluir, value); }
    public bool PodeVoltarAguardando { get => GetProperty(() => PodeVoltarAguardando); set => SetProperty(() => PodeVoltarAguardando, value); }
    public bool PodeImprimir { get => GetProperty(() => PodeImprimir); set => SetProperty(() => PodeImprimir, value); }
    public bool MostrarComboEntregador { get => GetProperty(() => MostrarComboEntregador); set => SetProperty(() => MostrarComboEntregador, value); }

        private async void GravarEntrega()
        {
            try
            {
                // A second waiting (status 1) delivery with the same number is rejected, checked
                // only among the orders currently loaded in Pedidos, which depend on the status
                // filter and the pages fetched.
                if (Pedidos.Itens.Any(x => x.EntregaDelivery.Numero == CadastroRota.Numero &&
                                           x.EntregaDelivery.SituacaoEntrega.Codigo == 1))
                    throw new Exception($"Já existe uma entrega pendente com o número {CadastroRota.Numero}");

                // Before the route is saved, the freight is spread over the table account items.
                // The selected freight value is sent when AdicionarFrete is set, and 0 otherwise;
                // with AdicionarFrete set but no freight selected, 0 is sent as well.
                DadosSistema.GetService().Canal<IRestauranteModuleService>(service =>
                {
                    service.RatearFreteComItensMesaConta(CadastroRota.Numero,
                        CadastroRota.AdicionarFrete ? CadastroRota.Fretes.ItemSelecionado?.Valor ?? 0 : 0);
                });
                // After saving, the form closes and the list reloads from page 1; if anything
                // above throws, the form stays open with its data.
                CadastroRota.GravarRota();
                IsLista = true;
                CadastroRota = null;
                InicializarPropriedades();
                await AtualizarLista();
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Saving needs an open form (IsLista false) whose CadastroRota reports Valido.
        /// </summary>
        private bool PodeGravarEntrega()
        {
            return (CadastroRota?.Valido ?? false) && !IsLista;
        }

        private bool PodeCancelarCadastroEntrega()
        {
            return !IsLista;
        }

        /// <summary>
        /// Discards the form without saving and returns to the list.
        /// </summary>
        private void CancelarCadastroEntrega()
        {
            CadastroRota = null;
            IsLista = true;
        }

        /// <summary>
        /// Opens an empty form (null delivery) and publishes AlterarFocoEvent so the view can move
        /// focus into it; enabled only from the list and when DadosSistema.IsRestaurante is set.
        /// </summary>
        private void AdicionarEntrega()
        {
            IsLista = false;
            CadastroRota = new CadastroRotaViewModel(_service, _sessaoService.Sessao, _impressoraNaoFiscalService,
                _eventPublisher, null);
            _eventPublisher.Publish(new AlterarFocoEvent());
        }

        private bool PodeAdicionarEntrega()
        {
            return IsLista && DadosSistema.IsRestaurante;
        }

        /// <summary>
        /// Only stores the latest payload, so a later event replaces an earlier one not yet
        /// applied; PreencherDadosRestaurante reads it from ProjectedAsViewModel.
        /// </summary>
        private void AdicionarEntregaRestaurante(GerarEntregaRestaurante gerarEntregaRestaurante)
        {
            _entregaRestaurante = gerarEntregaRestaurante;
        }

        /// <summary>
        /// Turns a restaurant call-for-delivery into a delivery, identified by the table/account
        /// number of the first item (0 when absent). If a waiting order with that number is already
        /// loaded, its items and totals are rebuilt from the payload, put back in Pedidos and sent
        /// to AtualizarEntregaAsync. Otherwise a new EntregaDeliveryDto is built, the customer is
        /// resolved when possible, and the new-delivery form opens prefilled. Errors are only
        /// written to the console.
        /// </summary>
        private void PreencherDadosRestaurante()
        {
            try
            {
                if (_entregaRestaurante?.ChamarDelivery?.Itens == null)
                    return;
                var numeroMesa = _entregaRestaurante?.ChamarDelivery?.Itens?.FirstOrDefault()?.NumeroMesaConta ?? 0;
                var entregaCadastrada = Pedidos.Itens.FirstOrDefault(x =>
                    x.EntregaDelivery.SituacaoEntrega.Codigo == 1 && x.EntregaDelivery.Numero == numeroMesa);
                if (entregaCadastrada != null)
                {
                    entregaCadastrada.EntregaDelivery.ItensDelivery = new List<ItemEntregaDeliveryDto>();
                    // Totals leave out cancelled items, while the item list below still carries
                    // them with their Cancelado flag: items 2 x 10.00 and a cancelled 1 x 5.00
                    // give Total 20.00 and two entries.
                    entregaCadastrada.EntregaDelivery.Total = _entregaRestaurante.ChamarDelivery.Itens.Where(y => !y.Cancelado).Sum(x => x.Quantidade * x.ValorUnitario);
                    entregaCadastrada.EntregaDelivery.TotalAdicionais = _entregaRestaurante.ChamarDelivery.Itens.Where(y => !y.Cancelado).Sum(x => x.TotalAdicionais);
                    entregaCadastrada.EntregaDelivery.DataHoraEntregaRetirada = _entregaRestaurante.ChamarDelivery.DataHoraEntregaRetirada;
                    foreach (var item in _entregaRestaurante.ChamarDelivery.Itens)
                    {
                        var itemEntregaDeliveryDto = new ItemEntregaDeliveryDto
                        {
                            Total = item.Quantidade * item.ValorUnitario,
                            Preco = item.ValorUnitario,
                            Quantidade = item.Quantidade,
                            Descricao = item.Descricao,
                            CodigoInterno = item.Codigo,
                            Cancelado = item.Cancelado,
                            Adicionais = item.Adicionais,
                            ImpressoraReferencia = item.ImpressoraReferencia
                        };
                        // Each observation is appended with a leading ". ", so two notes "a" and
                        // "b" add ". a. b" to Observacao.
                        foreach (var z in item.Observacoes.ToListEmptyWhenNull())
                            itemEntregaDeliveryDto.Observacao += string.Format(". {0}", z);

                        ((List<ItemEntregaDeliveryDto>)entregaCadastrada.EntregaDelivery.ItensDelivery).Add(itemEntregaDeliveryDto);
                    }

                    // The edited view model replaces the entry with the same number, then the
                    // change is sent to the service.
                    Pedidos.Substituir(x => x.EntregaDelivery.Numero == entregaCadastrada.EntregaDelivery.Numero,
                        entregaCadastrada);

                    _service.Canal<IDeliveryModuleService>(service =>
                        service.AtualizarEntregaAsync(entregaCadastrada.EntregaDelivery));
                }
                else
                {
                    // New delivery built with number, time, totals and items using the same rules
                    // as above; customer data is added below when found.
                    var entregaDelivery = new EntregaDeliveryDto
                    {
                        Numero = numeroMesa,
                        DataHoraEntregaRetirada = _entregaRestaurante.ChamarDelivery.DataHoraEntregaRetirada,
                        Total = _entregaRestaurante.ChamarDelivery.Itens.Where(y => !y.Cancelado).Sum(x => x.Quantidade * x.ValorUnitario),
                        TotalAdicionais = _entregaRestaurante.ChamarDelivery.Itens.Where(y => !y.Cancelado).Sum(x => x.TotalAdicionais),
                        ItensDelivery = new List<ItemEntregaDeliveryDto>()
                    };
                    foreach (var item in _entregaRestaurante.ChamarDelivery.Itens)
                    {
                        var itemEntregaDeliveryDto = new ItemEntregaDeliveryDto
                        {
                            Total = item.Quantidade * item.ValorUnitario,
                            Preco = item.ValorUnitario,
                            Quantidade = item.Quantidade,
                            Descricao = item.Descricao,
                            CodigoInterno = item.Codigo,
                            Cancelado = item.Cancelado,
                            Adicionais = item.Adicionais,
                            ImpressoraReferencia = item.ImpressoraReferencia
                        };
                        foreach (var z in item.Observacoes.ToListEmptyWhenNull())
                            itemEntregaDeliveryDto.Observacao += string.Format(". {0}", z);

                        ((List<ItemEntregaDeliveryDto>)entregaDelivery.ItensDelivery).Add(itemEntregaDeliveryDto);
                    }

                    {
                        // The first item carrying any of CPF, name or mobile supplies the customer
                        // data. CPF is searched first and mobile only when CPF is empty; a name
                        // alone triggers no search.
                        var chamarDelivery = _entregaRestaurante.ChamarDelivery.Itens.FirstOrDefault(x =>
                            !string.IsNullOrEmpty(x.PessoaCpf) ||
                            !string.IsNullOrEmpty(x.PessoaNome) ||
                            !string.IsNullOrEmpty(x.PessoaCelular));
                        if (chamarDelivery.IsNotNull())
                        {
                            PaginaEntityDto pessoas = null;
                            if (!string.IsNullOrEmpty(chamarDelivery.PessoaCpf))
                            {
                                var pesquisaPessoaDto = new PesquisaPessoaDto
                                {
                                    TipoPessoaCadastro = TipoPessoaCadastro.Cadastros,
                                    Informacao = chamarDelivery.PessoaCpf
                                };
                                var objetoPesquisaTodos = new PesquisaDto
                                {
                                    Informacao = pesquisaPessoaDto,
                                    Pagina = 1,
                                    Tamanho = 100
                                };

                                // Both searches ask for page 1 of up to 100 active registered
                                // people matching the value, and block on the task's Result.
                                pessoas = _service
                                    .Canal<IPessoaModuleService, Task<PaginaEntityDto>>(service =>
                                        service.PesquisarAtivosAsync(objetoPesquisaTodos)).Result;
                            }
                            else if (!string.IsNullOrEmpty(chamarDelivery.PessoaCelular))
                            {
                                var pesquisaPessoaDto = new PesquisaPessoaDto
                                {
                                    TipoPessoaCadastro = TipoPessoaCadastro.Cadastros,
                                    Informacao = chamarDelivery.PessoaCelular
                                };
                                var objetoPesquisaTodos = new PesquisaDto
                                {
                                    Informacao = pesquisaPessoaDto,
                                    Pagina = 1,
                                    Tamanho = 100
                                };

                                pessoas = _service
                                    .Canal<IPessoaModuleService, Task<PaginaEntityDto>>(service =>
                                        service.PesquisarAtivosAsync(objetoPesquisaTodos)).Result;
                            }

                            // Only a single match fills the delivery from the registered person;
                            // zero or several matches, or no search, fall back to the name and
                            // mobile on the item.
                            if (pessoas?.Lista.Count() == 1)
                            {
                                var pessoaDto = pessoas.Lista.FirstOrDefault() as PessoaDto;
                                entregaDelivery.VersaoCliente = pessoaDto.Versao;
                                entregaDelivery.IdCliente = pessoaDto.Id;
                                entregaDelivery.Endereco = pessoaDto.EnderecoPrincipal;
                                entregaDelivery.Nome = pessoaDto.Nome;
                                // Phone choice: the first mobile if the person has any; otherwise
                                // the main phone when the WhatsApp phone is the TelefoneDtoNull
                                // placeholder, else the WhatsApp phone.
                                entregaDelivery.Telefone = pessoaDto.Celulares.Any()
                                    ? pessoaDto.Celulares.FirstOrDefault()?.Numero
                                    : pessoaDto.TelefoneWhatsApp.Is<TelefoneDtoNull>()
                                        ? pessoaDto.TelefonePrincipal.Numero
                                        : pessoaDto.TelefoneWhatsApp.Numero;
                            }
                            else
                            {
                                entregaDelivery.Nome = chamarDelivery.PessoaNome;
                                entregaDelivery.Telefone = chamarDelivery.PessoaCelular;
                            }
                        }

                        // The form is prefilled with the built delivery. AlterarFocoEvent goes
                        // through DormirAsync with 1000 rather than being published at once, while
                        // IsLista is set false right away so the view switches to the form.
                        CadastroRota = new CadastroRotaViewModel(_service, _sessaoService.Sessao, _impressoraNaoFiscalService,
                            _eventPublisher, entregaDelivery);
                        DormirAsync(1000, x =>
                        {
                            _eventPublisher.Publish(new AlterarFocoEvent());
                        });
                        IsLista = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        public bool IsLista { get => GetProperty(() => IsLista); set => SetProperty(() => IsLista, value); }
        public bool IsCancelado { get => GetProperty(() => IsCancelado); set => SetProperty(() => IsCancelado, value); }

        /// <summary>
        /// Detaches both selection handlers before disposing the lists, then disposes the
        /// restaurant event subscription and nulls the references before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            Pedidos.AlterouItemSelecionadoEvent -= PedidosOnAlterouItemSelecionadoEvent;
            SituacaoEntrega.AlterouItemSelecionadoEvent -= SituacaoEntregaOnAlterouItemSelecionadoEvent;

            SituacaoEntrega.Dispose();
            SituacaoEntrega = null;
            Pedidos.Dispose();
            Pedidos = null;
            MostrarDetalhesCommand = null;
            _eventoRestaurante.Dispose();
            _eventoRestaurante = null;

            base.Dispose();
        }

        private IDisposable _eventoRestaurante;
        private GerarEntregaRestaurante _entregaRestaurante;

        public CadastroRotaViewModel CadastroRota { get => GetProperty(() => CadastroRota); set => SetProperty(() => CadastroRota, value); }

        /// <summary>
        /// Enabled whenever an order is selected, whatever its status.
        /// </summary>
        private bool PodeIniciarConversaWhatsApp(object arg)
        {
            return Pedidos.IsNotNull() && Pedidos.PossuiItemSelecionado;
        }

        /// <summary>
        /// Shares the order over WhatsApp. It asks for the destination number (prefilled with the
        /// order's phone), renders the order as a PDF attachment and picks a message from the
        /// status code. It then sends everything with the configured proxy, server address and the
        /// logged company's CPF/CNPJ. Cancelling the number prompt or leaving it empty raises an
        /// exception whose message the catch shows in a dialog.
        /// </summary>
        private async Task IniciarConversaWhatsApp(object obj)
        {
            try
            {
                if (!(obj is EntregaViewModel pedidoDeliveryViewModel))
                    return;

                var entregaDelivery = pedidoDeliveryViewModel.EntregaDelivery;
                if (entregaDelivery == null)
                    return;

                var telefone = RetornarNumeroWhatsAppDestinatario(entregaDelivery);
                if (string.IsNullOrEmpty(telefone))
                    throw new Exception("Não será compartilhado. Telefone não informado.");
                var arquivoPdfAtachar = await RetornarArquivoEnvioPdf(entregaDelivery);
                var listaArquivosFtp = new List<ApiZenrizoWhatsApp.Classes.DadosArquivoFtp>();
                if (arquivoPdfAtachar.IsNotNull())
                    listaArquivosFtp.Add(arquivoPdfAtachar);
                var texto = string.Empty;
                // The text follows the status of Pedidos.ItemSelecionado, not the obj argument: 1
                // waiting, 2 out for delivery, 3 delivered, 4 cancelled; any other code sends an
                // empty text.
                if (Pedidos.ItemSelecionado?.EntregaDelivery.SituacaoEntrega.Codigo == 1)
                    texto = "Olá,\nA entrega do seu pedido está aguardando para ser iniciada!";
                if (Pedidos.ItemSelecionado?.EntregaDelivery.SituacaoEntrega.Codigo == 2)
                    texto = "Olá,\nSeu pedido saiu pra entrega!";
                if (Pedidos.ItemSelecionado?.EntregaDelivery.SituacaoEntrega.Codigo == 3)
                    texto = "Olá,\nSeu pedido foi entregue!";
                if (Pedidos.ItemSelecionado?.EntregaDelivery.SituacaoEntrega.Codigo == 4)
                    texto = "Olá,\nA entrega do seu pedido foi cancelada!";
                

                await ApiZenrizoWhatsApp.WhatsAppService.Criar()
                    .ComProxy(DadosSistema.ObterProxy())
                    .ComTelefone(telefone)
                    .ComMensagemWhatsApp(texto)
                    .ComArquivos(listaArquivosFtp)
                    .ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
                    .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
                    .Compartilhar()
                    .ContinueWith(task =>
                    {
                        // The sender returns a string: a non-empty value is shown as returned,
                        // while an empty or null one counts as success and shows the number used.
                        if (task.IsFaulted)
                            HelperException.ShowLastException(task.Exception);
                        else if (!string.IsNullOrEmpty(task.Result))
                            DialogoFactory.MostrarDialogoConfirma(task.Result);
                        else
                            DialogoFactory.MostrarDialogoConfirma($"Compartilhado com sucesso com: {telefone}");
                    });
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        /// <summary>
        /// Returns null unless the dialog is confirmed with OK, otherwise the number as edited; the
        /// stored phone is both the starting text and the last dialog argument.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario(EntregaDeliveryDto dto)
        {
            var telefone = dto.Telefone;
            var messageBoxResult = DialogoFactory.MostrarDialogoEntradaString(
                ref telefone,
                "WhatsApp",
                "Informe o número do celular",
                null,
                false,
                false,
                true,
                telefone
            );
            return messageBoxResult != MessageBoxResult.OK ? null : telefone;
        }

        /// <summary>
        /// Builds the same printed report that Imprimir uses, exports it to PDF in memory and packs
        /// it as base64 under a random GUID file name, typed as a PDF in the "Delivery" category.
        /// </summary>
        private async Task<ApiZenrizoWhatsApp.Classes.DadosArquivoFtp> RetornarArquivoEnvioPdf(
            EntregaDeliveryDto entregaDeliveryDto)
        {
            var impressaoPedidoService =
                new ImpressaoPedidoService(_service, entregaDeliveryDto, entregaDeliveryDto.TotalFrete,
                    _sessaoService.Sessao, _impressoraNaoFiscalService);
            var relatorio = await impressaoPedidoService.RetornarImpressoPedido();
            var memoryStream = new System.IO.MemoryStream();
            relatorio.Processar().ExportToPdf(memoryStream);
            var nomeArquivo = $"Delivery_{Guid.NewGuid()}.pdf";
            return ApiZenrizoWhatsApp.Classes.DadosArquivoFtp.Criar()
                .ComArquivoEnvio(ApiZenrizoWhatsApp.Classes.Objeto<ApiZenrizoWhatsApp.Classes.ArquivoEnvio>.Criar
                    .ComNomeArquivo(nomeArquivo)
                    .ComArquivoBase64(Convert.ToBase64String(memoryStream.ToArray())))
                .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Pdf)
                .ComTipoArquivoCompartilhando("Delivery");
        }
    }
}
