/*
 * Drives the iFood order board: it keeps a list of order view models split into four columns
 * (pending, in preparation, ready, finished), fills it page by page from the order module service,
 * and updates it from pushed events for new orders, changed orders and address changes. User
 * actions reach the service through confirmation dialogs, permission checks and the Executar
 * helpers, which show a loader and report failures. When an order is confirmed or received, it can
 * print a receipt and split its items across production-environment printers. The store's open or
 * closed state and the command availability are refreshed together, so the buttons follow the
 * current state.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.PedidosIfood.Actors;
using Otus.Modulo.PedidosIfood.Behaviors;
using Otus.Modulo.PedidosIfood.Reports;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using MelriRa.Infrastructure.Crosscutting.Enum;
using Otus.Infraestrutura.Events;

namespace Otus.Modulo.PedidosIfood.ViewModels;

#region Usings

#endregion;


/// <summary>
/// View model behind the board and its commands; a subclass of BaseMinimizar, whose Dispose and
/// OnParametroInformado it overrides to stop its background parts and to load the first page.
/// </summary>
public class PedidoIfoodViewModel : BaseMinimizar
{
    #region Injetado

    /// <summary>
    /// Prints both the full order report and the plain-text production tickets.
    /// </summary>
    private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
    /// <summary>
    /// Publishes notifications that an order was handled, and the request to bill an order at the
    /// point of sale.
    /// </summary>
    private readonly IEventPublisher _eventPublisher;
    /// <summary>
    /// Checks user permissions before the actions that change the store or the orders; a null
    /// result means the action is dropped.
    /// </summary>
    private readonly ISessaoService _sessaoService;
    /// <summary>
    /// Opens channels to the remote module services; every server call in this class goes through
    /// its Canal method.
    /// </summary>
    private readonly IWService _service;

    /// <summary>
    /// Backing list for Data; new orders go in at index 0, pages are appended, and the column
    /// counters are recounted from it after each change.
    /// </summary>
    private readonly FastObservableCollection<PedidoViewModel> _data;
    /// <summary>
    /// Stopped in Dispose before the subscriptions are released.
    /// </summary>
    private readonly PedidoIfoodClientActorSystem _actorSystem;
    /// <summary>
    /// Released in Dispose together with whatever it holds.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// Screen width used only by Width, to pick the wider or the narrower panel size.
    /// </summary>
    private readonly double _largura;
    #endregion;


    #region Propriedades

    public bool RestauranteAberto { get => GetProperty(() => RestauranteAberto); set => SetProperty(() => RestauranteAberto, value); }
    public string MensagemRestauranteFechado { get => GetProperty(() => MensagemRestauranteFechado); set => SetProperty(() => MensagemRestauranteFechado, value); }

    /// <summary>
    /// Current page of the search; PesquisarPedidos sets it to 1 and ScrollChanged increments it
    /// before loading the next page.
    /// </summary>
    public short Pagina { get; protected set; }
    /// <summary>
    /// Counts the orders loaded so far, not a server total, so ScrollChanged uses it to guess
    /// whether the last page came back full.
    /// </summary>
    public int TotalRegistros => _data.Count;
    public short RegistrosPorPagina => 50;


    /// <summary>
    /// Each read wraps _data in a new read-only view; the wrapper still raises the changes made to
    /// _data, so bindings update without copying the list.
    /// </summary>
    public ReadOnlyObservableCollection<PedidoViewModel> Data => new(_data);
    public int QuantidadePendentes { get => GetProperty(() => QuantidadePendentes); set => SetProperty(() => QuantidadePendentes, value); }
    public int QuantidadeEmPreparo { get => GetProperty(() => QuantidadeEmPreparo); set => SetProperty(() => QuantidadeEmPreparo, value); }
    public int QuantidadeProntos { get => GetProperty(() => QuantidadeProntos); set => SetProperty(() => QuantidadeProntos, value); }
    public int QuantidadeFinalizados { get => GetProperty(() => QuantidadeFinalizados); set => SetProperty(() => QuantidadeFinalizados, value); }
    public bool PodeEnviarMenus =>
        DadosSistema.IsAdministrador ||
        DadosSistema.ContemModuloAdicional(162);
    public bool PodeEnviarCardapios =>
        DadosSistema.IsRestauranteOuHotel ||
        DadosSistema.ModuloDisponivel(72);
    /// <summary>
    /// Treated as a restaurant when no configuration is loaded yet, so the restaurant texts and
    /// columns are the default.
    /// </summary>
    public bool isRestaurante => DadosSistema.ConfiguracaoDto == null || DadosSistema.ConfiguracaoDto.Saida.Ifood.IsRestaurante.Valor;
    public bool PodeRemapearCardapio => isRestaurante && (PodeEnviarCardapios || PodeEnviarMenus);
    /// <summary>
    /// Example: a _largura of 1366 gives 610, and 1024 gives 510.
    /// </summary>
    public int Width => _largura >= 1280 ? 610 : 510;
    /// <summary>
    /// Index of the Finalizados column, matching the fourth counter in AtualizarQuantidades.
    /// </summary>
    private const int ColunaFinalizados = 3;
    public string TextoAbrirLoja => isRestaurante
        ? "Abrir restaurante"
        : "Abrir loja";

    public string TextoFecharLoja => isRestaurante
        ? "Fechar restaurante"
        : "Fechar loja";
    /// <summary>
    /// Zero width hides the preparation column for stores; a restaurant shares the space equally
    /// through the star unit.
    /// </summary>
    public GridLength LarguraColunasPreparo => isRestaurante
        ? new GridLength(1, GridUnitType.Star)
        : new GridLength(0);

    public Lista<KeyValuePair<string, FiltroSituacaoPedidoIfood>> OpcoesSituacao { get; set; }
    public string InformacaoPesquisa { get => GetProperty(() => InformacaoPesquisa); set => SetProperty(() => InformacaoPesquisa, value); }

    public PedidoViewModel Selecionado { get => GetProperty(() => Selecionado); set => SetProperty(() => Selecionado, value); }
    public bool FocoItemSelecionado { get => GetProperty(() => FocoItemSelecionado); set => SetProperty(() => FocoItemSelecionado, value); }
    public bool FocoInformacaoPesquisa { get => GetProperty(() => FocoInformacaoPesquisa); set => SetProperty(() => FocoInformacaoPesquisa, value); }
    #endregion;

    #region Eventos Assinados

    /// <summary>
    /// Handles a pushed change to an order already on the board; orders that are not loaded are
    /// ignored. The work runs through ThreadPrincipal because it changes the bound collection and
    /// opens dialogs.
    /// </summary>
    private void ProcessarAtualizacaoPedido(AtualizouPedidoIfoodEvent @event) =>
        ThreadPrincipal.Executar(async () =>
        {
            var pedidoViewModel = _data.FirstOrDefault(i => i.Dto.Id.Equals(@event.PedidoIfood.Id));
            if (pedidoViewModel == null)
                return;

            // The column is read before the update so a move can be detected afterwards.
            var colunaAntiga = pedidoViewModel.Coluna;
            pedidoViewModel.AtualizarDto(@event.PedidoIfood);
            AtualizarQuantidades();

            // When the selected order changes column, the selection is set again at DataBind
            // priority so the list keeps its place.
            if (pedidoViewModel == Selecionado && pedidoViewModel.Coluna != colunaAntiga)
                ManterSelecionado(pedidoViewModel);

            // A refused cancellation only warns, but a cancellation asked for by the customer
            // needs an answer: Yes accepts it on the server, and any other answer refuses it.
            if (pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.CancelamentoNegado)
                DialogoFactory.MostrarDialogoConfirma($"Atenção! Cancelamento do pedido {pedidoViewModel.Dto.Numero} foi negado!", true);
            else if (pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.CancelamentoSolicitadoPeloConsumidor)
            {
                var resultado = DialogoFactory.MostrarDialogoSimNao($"Atenção! Cancelamento do pedido {pedidoViewModel.Dto.Numero} solicitado pelo consumidor!\n Aceitar o cancelamento?", true);
                if (resultado == MessageBoxResult.Yes)
                    await AceitarCancelamentoFeitoPeloConsumidor(pedidoViewModel);
                else
                    await NegarCancelamentoFeitoPeloConsumidor(pedidoViewModel);
            }
        });

    /// <summary>
    /// Handles a pushed new order: it goes to the top of the list, may be confirmed or printed
    /// straight away, and is selected only when it is the first order on the board.
    /// </summary>
    private void ProcessarNovoPedido(NovoPedidoIfoodEvent @event) =>
        ThreadPrincipal.Executar(async () =>
        {
            var pedidoViewModel = new PedidoViewModel(@event.PedidoIfood);
            _data.Insert(0, pedidoViewModel);
            AtualizarQuantidades();

            #region Impressão automática

            // Auto-confirmation needs all four conditions: the setting on, a restaurant, the order
            // awaiting acceptance and the event allowing it. ExecutarConfirmacao then prints if
            // configured and sends the items to the production printers.
            if (DadosSistema.ConfiguracaoDto.Saida.Ifood.ConfirmarAutomaticamente.Valor &&
                DadosSistema.ConfiguracaoDto.Saida.Ifood.IsRestaurante.Valor &&
                @event.PedidoIfood.Situacao == SituacaoPedidoIfood.AguardandoAceite &&
                @event.PodeConfirmarAutomaticamente)
            {
                await ExecutarConfirmacao(pedidoViewModel);
            }
            else if (PodeImprimirPedidoRecebido(@event))
            {
                await ImprimirPedidoRecebido(pedidoViewModel);
            }

            #endregion

            if (_data.Count > 1)
                return; //A seleção inicial deve realizar apenas na primeira vez que os pedidos forem carregados

            FocoItemSelecionado = !FocoItemSelecionado; //Fica invertendo a variável do foco. Dessa forma, a cada novo push ou do pedido sendo manipulado ou de algum que tenha entrado, a lista vai ser focada.
            Selecionado = pedidoViewModel;
        });

    /// <summary>
    /// Builds a separate view model from the event instead of looking one up in the list, so an
    /// address change can be answered even for an order that is not loaded.
    /// </summary>
    private async Task ProcessarAlteracaoEndereco(AlteracaoEnderecoPedidoIfoodEvent @event)
    {
        var pedidoViewModel = new PedidoViewModel(@event.PedidoIfood);
        var endereco = @event.NovoEndereco;

        // The proposed address is shown field by field, left aligned, so the user can check it
        // before accepting.
        var resultado = DialogoFactory.MostrarDialogoSimNao($"Atenção! Alteração do endereço do pedido {pedidoViewModel.Dto.Numero} solicitada pelo consumidor!\n\n" +
                $"Rua: {endereco.streetName}\n" +
                $"Número: {endereco.streetNumber}\n" +
                $"Complemento: {endereco.complement}\n" +
                $"Referência: {endereco.reference}\n" +
                $"Bairro: {endereco.neighborhood}\n\n" +
                $"Aceitar a alteração?", true, 0, HorizontalAlignment.Left);
        if (resultado == MessageBoxResult.Yes)
        {
            await AceitarAlteracaoEnderecoFeitoPeloConsumidor(pedidoViewModel, endereco);

            // After accepting, the order is printed again when printing on confirmation is on, so
            // the receipt carries the new address.
            if (DadosSistema.ConfiguracaoDto.Saida.Ifood.ImprimirAoConfirmar.Valor)
                ImprimirPedido(pedidoViewModel);
        }
        else
            await NegarAlteracaoEnderecoFeitoPeloConsumidor(pedidoViewModel);

        // The handled notification is published whatever the answer was.
        _eventPublisher.Publish(new NotificacaoAtendidaRequest(pedidoViewModel.Dto.Id, DadosSistema.NomeUsuario));
    }

    #endregion;

    #region Métodos

    /// <summary>
    /// Called with the state known when the connection is made; a closed state is checked again on
    /// the server before it is shown, because the store may have been opened somewhere else.
    /// </summary>
    private async void Conectado(bool restauranteAberto)
    {
        if (!restauranteAberto)
        {
            //Verifica o status no iFood, uma vez que é possível que o loja foi aberta externamente.
            restauranteAberto = await SincronizarStatusLoja();
        }

        AlterarStatusRestaurante(restauranteAberto);
    }

    /// <summary>
    /// Returns the store state from the server, or false when the call throws, so a service that
    /// does not respond shows up as a closed store.
    /// </summary>
    private async Task<bool> SincronizarStatusLoja()
    {
        try
        {
            return await _service.Canal<IPedidoIfoodModuleService, Task<bool>>(service => service.SincronizarStatusLoja());
        }
        catch (Exception)
        {
            return false; //A aplicação já estava aberta e o serviço do Ifood não está respondendo
        }
    }

    /// <summary>
    /// Plays the configured alert sound only when the store is closed, then stores the state and
    /// message and asks WPF to re-evaluate CanExecute on every command, so the open and close
    /// buttons switch.
    /// </summary>
    private void AlterarStatusRestaurante(bool restauranteAberto, string mensagem = null)
    {
        if (!restauranteAberto)
            AlertaSonoro.TocarSomNotificacao(DadosSistema.ConfiguracaoDto.Geral.SomAlertaNotificacao.Opcoes.FirstOrDefault(x => x.Codigo.Equals(DadosSistema.ConfiguracaoDto.Geral.SomAlertaNotificacao.Valor)).Descricao.RetornarValorPelaDescription<SomNotificacao>());

        // RestauranteAberto and MensagemRestauranteFechado are bound properties; the view reads
        // both to show the closed banner.
        RestauranteAberto = restauranteAberto;
        MensagemRestauranteFechado = mensagem;

        // Queued on the UI dispatcher because the method can be reached from an async
        // continuation.
        Application.Current.Dispatcher.BeginInvoke(new Action(CommandManager.InvalidateRequerySuggested));
    }

    /// <summary>
    /// Asks for confirmation, then checks the open/close permission. The call goes to the channel
    /// directly, without Executar, so no loader is shown and an exception reaches the caller.
    /// </summary>
    private async Task AbrirRestaurante()
    {
        var resultado = DialogoFactory.MostrarDialogoSimNao($"{TextoAbrirLoja} no iFood?", false);
        if (resultado != MessageBoxResult.Yes) return;

        //Verifica se o usuario possui permissao para executar a acao
        var permissao = _sessaoService
            .VerificarPermissao<PedidoIfood, AbrirFecharRestaurante>();
        if (permissao == null) return;
        await _service.Canal<IPedidoIfoodModuleService, Task>(service => service.AbrirRestaurante());
    }

    /// <summary>
    /// The three Executar overloads differ only in the service they open; the compiler picks one
    /// from the method called inside the lambda. Each shows the loader, hides it when the call ends
    /// either way, and turns a fault into an error dialog and a false result. Callers use the bool
    /// to decide whether to go on.
    /// </summary>
    private async Task<bool> Executar(Func<IPedidoIfoodModuleService, Task> executar)
    {
        LoaderProcessoService.MostrarLoader("Processando...");
        return await _service
            .Canal<IPedidoIfoodModuleService, Task>(executar)
            .ContinueWith(task =>
            {
                LoaderProcessoService.EsconderLoader();

                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return false;
                }

                return true;
            });
    }

    /// <summary>
    /// Same flow as the order-service overload, for the menu-catalog service.
    /// </summary>
    private async Task<bool> Executar(Func<ICardapioModuleService, Task> executar)
    {
        LoaderProcessoService.MostrarLoader("Processando...");
        return await _service
            .Canal<ICardapioModuleService, Task>(executar)
            .ContinueWith(task =>
            {
                LoaderProcessoService.EsconderLoader();

                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return false;
                }

                return true;
            });
    }
    
    /// <summary>
    /// Same flow, for the quick-menu service.
    /// </summary>
    private async Task<bool> Executar(Func<IMenuRapidoModuleService, Task> executar)
    {
        LoaderProcessoService.MostrarLoader("Processando...");
        return await _service
            .Canal<IMenuRapidoModuleService, Task>(executar)
            .ContinueWith(task =>
            {
                LoaderProcessoService.EsconderLoader();

                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return false;
                }

                return true;
            });
    }

    /// <summary>
    /// Closing follows the same dialog and permission steps as opening, but goes through Executar,
    /// so failures are shown and the loader is used.
    /// </summary>
    private async Task FecharRestaurante()
    {
        var resultado = DialogoFactory.MostrarDialogoSimNao($"{TextoFecharLoja} no iFood?", false);
        if (resultado != MessageBoxResult.Yes) return;

        //Verifica se o usuario possui permissao para executar a acao
        var permissao = _sessaoService
            .VerificarPermissao<PedidoIfood, AbrirFecharRestaurante>();
        if (permissao == null) return;
        await Executar(async service => await service.FecharRestaurante());
    }

    /// <summary>
    /// Sends the catalogs after confirmation and permission; the success message appears only when
    /// Executar returned true.
    /// </summary>
    private async Task EnviarCardapios()
    {
        var resultado = DialogoFactory.MostrarDialogoSimNao("Enviar cardápios para o iFood?", false);
        if (resultado != MessageBoxResult.Yes) return;

        //Verifica se o usuario possui permissao para executar a acao
        var permissao = _sessaoService
            .VerificarPermissao<PedidoIfood, InteragirPlataforma>();
        if (permissao == null) return;
        var enviou = await Executar(async x => await x.EnviarCardapioIfoodAsync(string.Empty));
        if (enviou)
            DialogoFactory.MostrarDialogoConfirma("Envio dos cardápios para o iFood concluído.");
    }

    /// <summary>
    /// Same steps as EnviarCardapios, for menus.
    /// </summary>
    private async Task EnviarMenus()
    {
        var resultado = DialogoFactory.MostrarDialogoSimNao("Enviar menus para o iFood?", false);
        if (resultado != MessageBoxResult.Yes) return;

        //Verifica se o usuario possui permissao para executar a acao
        var permissao = _sessaoService
            .VerificarPermissao<PedidoIfood, InteragirPlataforma>();
        if (permissao == null) return;
        var enviou = await Executar(async x => await x.EnviarMenuIfoodAsync(string.Empty));
        if (enviou)
            DialogoFactory.MostrarDialogoConfirma("Envio dos menus para o iFood concluído.");
    }

    /// <summary>
    /// Each price update runs only when its flag allows it. The non-short-circuit &amp;= still runs
    /// the second call after the first has failed, and the final message needs every call that ran
    /// to succeed.
    /// </summary>
    private async Task AtualizarPrecos()
    {
        var resultado = DialogoFactory.MostrarDialogoSimNao("Atualizar preços dos produtos no iFood?", false);
        if (resultado != MessageBoxResult.Yes) return;

        //Verifica se o usuario possui permissao para executar a acao
        var permissao = _sessaoService
            .VerificarPermissao<PedidoIfood, InteragirPlataforma>();
        if (permissao == null) return;

        var executou = true;
        if (PodeEnviarCardapios)
            executou &= await Executar(async x => await x.AtualizarPrecosIfoodAsync());
        if (PodeEnviarMenus)
            executou &= await Executar(async x => await x.AtualizarPrecosMenuIfoodAsync());

        if (executou)
            DialogoFactory.MostrarDialogoConfirma("Atualização dos preços no iFood concluída.");
    }

    /// <summary>
    /// Loads the remapping data behind its own loader, then opens the remapping view with it. A
    /// failed load shows the error and returns null, which stops before navigation.
    /// </summary>
    private async Task RemapearCardapio()
    {
        //Verifica se o usuario possui permissao para executar a acao
        var permissao = _sessaoService.VerificarPermissao<PedidoIfood, InteragirPlataforma>();
        if (permissao == null) return;

        DialogoFactory.MostrarDialogoConfirma("O processo pode levar alguns instantes, pois será necessário carregar todos os cardápios do iFood.");
        LoaderProcessoService.MostrarLoader("Lendo o cardápio do iFood...");
        var remapeamentoIfoodDto = await _service
            .Canal<IPedidoIfoodModuleService, Task<RemapeamentoIfoodDto>>(x => x.ObterRemapeamento())
            .ContinueWith(task =>
            {
                LoaderProcessoService.EsconderLoader();

                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return null;
                }

                return task.Result;
            });

        if (remapeamentoIfoodDto == null) return;
        // The navigation callback does nothing, so the result of the remapping view is not used
        // here.
        Navegar("RemapeamentoIfoodFichaView", (resultado) => { }, new NavigationParameters
        {
            { "Remapeamento", remapeamentoIfoodDto }
        });
    }

    /// <summary>
    /// Starting a new search always returns to page 1, which makes PreencherLista clear the list.
    /// </summary>
    private async Task PesquisarPedidos()
    {
        Pagina = 1;
        await Pesquisar();
    }

    /// <summary>
    /// Queries the server with the selected status filter, the search text, the page and the page
    /// size. On success it clears the search box and fills the list on the UI thread; on failure it
    /// shows the error and leaves the list as it was.
    /// </summary>
    private async Task Pesquisar()
    {
        await _service
            .Canal<IPedidoIfoodModuleService, Task<PaginaEntityDto>>(x => x.Pesquisar(OpcoesSituacao.ItemSelecionado.Value, InformacaoPesquisa, Pagina, RegistrosPorPagina))
            .ContinueWith(task =>
            {

                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return;
                }

                ThreadPrincipal.Executar(() =>
                {
                    InformacaoPesquisa = string.Empty;
                    PreencherLista(task.Result);
                });
            });
    }

    /// <summary>
    /// Page 1 replaces the list and later pages are appended, as ScrollChanged requests them.
    /// </summary>
    private void PreencherLista(PaginaEntityDto paginaEntityDto)
    {
        if (Pagina == 1)
            _data.Clear();

        // Read after a page-1 clear, so a selection from the previous search is no longer found.
        var indexPedidoSelecionado = _data.IndexOf(Selecionado);

        foreach (var pedidoIfoodDto in paginaEntityDto.Lista.OfType<PedidoIfoodDto>())
        {
            _data.Add(new PedidoViewModel(pedidoIfoodDto));
        }

        AtualizarQuantidades();

        //Sempre selecionar o primeiro pedido da lista, mas apenas quando a tela for carregada, já que no botão apresentar mais eu não preciso interferir na seleção
        if (Selecionado == null && _data.Any())
        {
            Selecionado = indexPedidoSelecionado < 0 //Não havia nada selecionado
                ? _data[0]
                : _data[indexPedidoSelecionado];

            FocoItemSelecionado = !FocoItemSelecionado; //Fica invertendo a variável do foco. Dessa forma, a cada novo push ou do pedido sendo manipulado ou de algum que tenha entrado, a lista vai ser focada.
        }
    }

    /// <summary>
    ///     Ao finalizar pedidos que estão na coluna Finalizados (ID 3),
    ///     após a view ser recarregada, ela reiniciava a rolagem da lista para o topo.
    ///
    ///     Esse método reforça o pedido selecionado no contexto (classe de pedido na lista)
    ///     para que o bind do DevExpress possa atualizar o scroll para o valor certo.
    /// </summary>
    /// <param name="pedidoViewModel">O pedido para ser selecionado após a atualização da lista</param>
    private void ManterSelecionado(PedidoViewModel pedidoViewModel)
    {
        // DataBind priority puts this after the normal-priority work already queued on the
        // dispatcher, so the selection is set again after the list has refreshed.
        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.DataBind, new Action(() =>
        {
            Selecionado = pedidoViewModel;
            // Toggling the flag always raises a change, which the view uses to focus the list
            // again even when the value itself means nothing.
            FocoItemSelecionado = !FocoItemSelecionado;
        }));
    }

    #region Contadores

    /// <summary>
    /// Counts are recomputed from the whole list each time, so the badges stay correct whatever
    /// order the inserts and updates come in.
    /// </summary>
    private void AtualizarQuantidades()
    {
        QuantidadePendentes = this._data.Count(i => i.Coluna == 0);
        QuantidadeEmPreparo = this._data.Count(i => i.Coluna == 1);
        QuantidadeProntos = this._data.Count(i => i.Coluna == 2);
        QuantidadeFinalizados = this._data.Count(i => i.Coluna == 3);
    }

    #endregion;

    #region Fluxo

    /// <summary>
    /// For a scheduled order the dialog shows the scheduled date and time, so the user notices that
    /// they are confirming early.
    /// </summary>
    private async Task ConfirmarPedido(PedidoViewModel pedidoViewModel)
    {
        var resultado = DialogoFactory.MostrarDialogoSimNao(pedidoViewModel.Dto.Agendado
            ? $"Este pedido está agendado para {pedidoViewModel.Dto.Agendamento.DataInicio:dd/MM/yyyy} às {pedidoViewModel.Dto.Agendamento.DataInicio:HH:mm}. Tem certeza que deseja confirmá-lo agora?"
            : $"Confirmar pedido '{pedidoViewModel.Dto.Numero}'?");
        if (resultado == MessageBoxResult.Yes)
            await ExecutarConfirmacao(pedidoViewModel);
    }

    /// <summary>
    /// On a failed confirmation nothing more happens. On success it publishes the handled
    /// notification, prints the receipt when configured and starts production printing without
    /// waiting for it.
    /// </summary>
    private async Task ExecutarConfirmacao(PedidoViewModel pedidoViewModel)
    {
        var confirmou = await Executar(async x => await x.Confirmar(pedidoViewModel.Dto.Id));
        if (!confirmou)
            return;
        _eventPublisher.Publish(new NotificacaoAtendidaRequest(pedidoViewModel.Dto.Id, DadosSistema.NomeUsuario));

        if (DadosSistema.ConfiguracaoDto.Saida.Ifood.ImprimirAoConfirmar.Valor)
            ImprimirPedido(pedidoViewModel);

        // Enviar pedidos para os ambientes de produção
        ImprimirAmbientesProducaoEmSegundoPlano(pedidoViewModel.Dto);
    }

    /// <summary>
    /// Applies only to stores: the event must allow confirmation, the order must not be
    /// auto-cancelled, and printing on confirmation must be on.
    /// </summary>
    private bool PodeImprimirPedidoRecebido(NovoPedidoIfoodEvent @event) =>
        !isRestaurante &&
        @event.PodeConfirmarAutomaticamente &&
        @event.PedidoIfood.Situacao != SituacaoPedidoIfood.CanceladoAutomatico &&
        DadosSistema.ConfiguracaoDto.Saida.Ifood.ImprimirAoConfirmar.Valor;

    /// <summary>
    /// Here production printing is awaited before the receipt, unlike ExecutarConfirmacao, which
    /// starts it in the background after the receipt.
    /// </summary>
    private async Task ImprimirPedidoRecebido(PedidoViewModel pedidoViewModel)
    {
        await ImprimirAmbientesProducao(pedidoViewModel.Dto); // Enviar pedidos para os ambientes de produção
        ImprimirPedido(pedidoViewModel);
    }

    /// <summary>
    ///     Este método inicia uma tarefa em segundo plano para imprimir pedidos nos ambientes de produção.
    ///     Ele verifica se há itens no pedido e os imprime nas impressoras correspondentes.
    /// </summary>
    /// <param name="pedidoIfood">O pedido do iFood a ser processado para impressão nos ambientes de produção.</param>
    private void ImprimirAmbientesProducaoEmSegundoPlano(PedidoIfoodDto pedidoIfood)
    {
        ImprimirAmbientesProducao(pedidoIfood)
            .ContinueWith(task =>
            {
                if (task.IsFaulted)
                    HelperException.ShowLastException(task.Exception);
            },
            CancellationToken.None,
            TaskContinuationOptions.OnlyOnFaulted,
            TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// Gets the order's items from the server with their production printers, passing the setting
    /// that decides whether production printing applies to this panel. The continuation runs on the
    /// captured synchronization context.
    /// </summary>
    private async Task ImprimirAmbientesProducao(PedidoIfoodDto pedidoIfood)
    {
        await _service
            .Canal<IPedidoIfoodModuleService, Task<IEnumerable<ItemPedidoRestauranteDto>>>(x =>
                x.ObterItensPedidoRestaurante(pedidoIfood.Id, DadosSistema.DeveImprimirAmbienteProducaoPainelPedido))
            .ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return;
                }

                ProcessarItensImpressao(task.Result, pedidoIfood);
            },
            CancellationToken.None,
            TaskContinuationOptions.None,
            TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// An empty item list prints nothing. Otherwise items are grouped twice, once by the catalog
    /// printer and once by the product printer, so an item with both set appears on both tickets.
    /// </summary>
    private void ProcessarItensImpressao(IEnumerable<ItemPedidoRestauranteDto> itensPedido, PedidoIfoodDto pedidoIfood)
    {
        if (!itensPedido.Any())
            return;

        // Agrupa e imprime itens por impressora de ambiente de produção do cardápio
        ImprimirItensPorImpressora(
            itensPedido,
            pedidoIfood,
            item => item.AmbienteProducaoCardapio);

        // Agrupa e imprime itens por impressora de ambiente de produção do produto
        ImprimirItensPorImpressora(
            itensPedido,
            pedidoIfood,
            item => item.AmbienteProducaoProduto);
    }

    private void ImprimirItensPorImpressora(
        IEnumerable<ItemPedidoRestauranteDto> itensPedido,
        PedidoIfoodDto pedidoIfood,
        Func<ItemPedidoRestauranteDto, ImpressoraDto> propriedadeGroup)
    {
        // Items whose printer has no path are left out, and the rest are grouped by printer Id, so
        // each printer gets one ticket with all its items.
        var itensAmbienteProducaoAgrupadosPorImpressora = itensPedido
            .Where(item => !string.IsNullOrEmpty(propriedadeGroup(item).Caminho))
            .GroupBy(item => propriedadeGroup(item).Id);

        foreach (var itens in itensAmbienteProducaoAgrupadosPorImpressora)
        {
            // The printer is taken from the group's first item; every item in the group has the
            // same printer Id.
            var impressora = propriedadeGroup(itens.FirstOrDefault());

            // Each group shows the loader and hides it when its own print ends; the show and hide
            // calls are marshalled because the continuations run off the UI thread.
            ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Processando..."));
            ImprimirAmbienteProducao(itens, impressora, pedidoIfood)
                .ContinueWith(task =>
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);

                    if (task.IsFaulted)
                        HelperException.ShowLastException(task.Exception);
                });
        }
    }

    /// <summary>
    /// Builds the ticket lines, reads the larger-font setting and hands both to the printer service
    /// as a started task, so the caller can attach a continuation for the loader and errors.
    /// </summary>
    private Task ImprimirAmbienteProducao(IEnumerable<ItemPedidoRestauranteDto> itens, ImpressoraDto impressora, PedidoIfoodDto pedidoIfood)
    {
        var impresso = CriarImpressoAmbienteProducao(itens, pedidoIfood);

        var destaque = DadosSistema.ConfiguracaoDto.Saida.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao.Valor;

        return Task.Factory.StartNew(() => _impressoraNaoFiscalService.ImprimirEmSegundoPlano(impresso, impressora.Caminho, impressora.AvancoPapel, destaque));
    }

    private IEnumerable<string> CriarImpressoAmbienteProducao(IEnumerable<ItemPedidoRestauranteDto> itens, PedidoIfoodDto pedidoIfood)
    {
        // Line width in characters depends on the paper roll: 32 for the 57 mm roll, 42 for the
        // others.
        var tamanho = DadosSistema.TamanhoBobina == TamanhoBobina.Tamanho57 ? 32 : 42;
        var impresso = new List<string>
        {
            $"IMPRESSO PEDIDO IFOOD: {pedidoIfood.Numero}",
            "".PadRight(tamanho, '-')
        };

        var textoQtd = "QTD";
        // Example with width 42: the header is padded to 39 characters and then "QTD" is added,
        // which fills 42.
        impresso.Add($"{"CODIGO - DESCRICAO".PadRight(tamanho - textoQtd.Length, ' ')}{textoQtd}");
        impresso.Add("".PadRight(tamanho, '-'));

        foreach (var item in itens)
        {
            // The 0.### format drops trailing zeros: 2 prints as "2" and 1.5 as "1.5". The
            // description is padded so the quantity ends at the right edge.
            var qtde = $"{item.Quantidade:0.###}";
            var desc = $"{item.Codigo} - {item.Descricao}";
            impresso.Add($"{desc.PadRight(tamanho - qtde.Length)}{qtde}");

            // Add-ons are printed as they are, and observations are prefixed with "-- ". Accents
            // are removed from both before printing.
            if (item.Adicionais.Any())
                impresso.AddRange(item.Adicionais.Select(x => HelperString.RemoverAcentos(x, false)));

            if (item.Observacoes.Any())
                impresso.AddRange(item.Observacoes.Select(x => $"-- {HelperString.RemoverAcentos(x, false)}"));

            impresso.Add("".PadRight(tamanho, '-'));
        }

        // Closing block: the total quantity, the print time and a last separator.
        impresso.Add($"Soma da qtde de itens: {itens.Sum(x => x.Quantidade)}");
        impresso.Add($"{DateTime.Now:dd/MM/yyyy HH:mm:ss}");
        impresso.Add("".PadRight(tamanho, '-'));

        return impresso;
    }

    /// <summary>
    /// Only orders awaiting acceptance can be confirmed, which also limits dragging from column 0
    /// to column 1.
    /// </summary>
    private bool PodeConfirmarPedido(PedidoViewModel pedidoViewModel) =>
        pedidoViewModel != null &&
        pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.AguardandoAceite;

    /// <summary>
    /// Delivery orders are dispatched; all other types are marked as ready for pickup. Both go
    /// through Executar, so failures are shown.
    /// </summary>
    private async Task TerminarPedido(PedidoViewModel pedidoViewModel)
    {
        var resultado = DialogoFactory.MostrarDialogoSimNao(ObterMensagemTerminarPedido(pedidoViewModel));
        if (resultado != MessageBoxResult.Yes)
            return;

        if (pedidoViewModel.Dto.Tipo == TipoPedidoIfood.Delivery)
            await Executar(async x => await x.Despachar(pedidoViewModel.Dto.Id));
        else
            await Executar(async x => await x.DisponibilizarRetirada(pedidoViewModel.Dto.Id));
    }

    /// <summary>
    /// A restaurant always gets the plain wording. For a store, a partly confirmed order is warned
    /// as not yet billed before the pickup or delivery wording is used.
    /// </summary>
    private string ObterMensagemTerminarPedido(PedidoViewModel pedidoViewModel)
    {
        if (isRestaurante)
            return $"Terminar pedido '{pedidoViewModel.Dto.Numero}'?";
        else if (pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.ConfirmadoParcialmente)
            return $"O pedido '{pedidoViewModel.Dto.Numero}' ainda não foi faturado. Enviar mesmo assim?";
        else if (pedidoViewModel.Dto.Tipo != TipoPedidoIfood.Delivery)
            return $"Avisar que o pedido '{pedidoViewModel.Dto.Numero}' está pronto para retirada?";
        else
            return $"Enviar pedido '{pedidoViewModel.Dto.Numero}' para entrega?";
    }

    /// <summary>
    /// Restaurants finish confirmed orders; stores finish partly confirmed or in-transit ones.
    /// </summary>
    private bool PodeTerminarPedido(PedidoViewModel pedidoViewModel)
    {
        if (pedidoViewModel == null)
            return false;

        return isRestaurante
            ? pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.Confirmado
            : pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.ConfirmadoParcialmente ||
              pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.EmTransito;
    }
    #endregion;

    #region Reposicionamento dos itens

    /// <summary>
    /// Selects the dragged order first, then runs the command that matches the move.
    /// </summary>
    private void MoverPedido(ArrasteEntreColunas arraste)
    {
        var pedido = (PedidoViewModel) arraste.Item;
        Selecionado = pedido;

        ObterComandoMovimento(arraste).Execute(pedido);
    }

    /// <summary>
    /// A move that matches no command cannot be dropped, so only the allowed moves are accepted.
    /// </summary>
    private bool PodeMoverPedido(ArrasteEntreColunas arraste)
    {
        var comando = ObterComandoMovimento(arraste);
        return comando is { } && comando.CanExecute(arraste.Item);
    }

    /// <summary>
    /// Only two moves are mapped: column 0 to 1 confirms, and column 1 to 2 finishes. Every other
    /// pair, or an item that is not an order, returns null.
    /// </summary>
    private ICommand ObterComandoMovimento(ArrasteEntreColunas arraste)
    {
        var pedido = arraste?.Item as PedidoViewModel;
        if (pedido == null)
            return null;

        if (pedido.Coluna == 0 && arraste.ColunaDestino == 1)
            return ConfirmarPedidoCommand;

        if (pedido.Coluna == 1 && arraste.ColunaDestino == 2)
            return TerminarPedidoCommand;

        return null;
    }
    #endregion;

    #region Entregador
    /// <summary>
    /// Asks for an iFood courier for the order after the user confirms.
    /// </summary>
    private async Task SolicitarEntregador(PedidoViewModel pedidoViewModel)
    {
        var resultado = DialogoFactory.MostrarDialogoSimNao($"Solicitar entregador do Ifood para o pedido '{pedidoViewModel.Dto.Numero}'?");
        if (resultado != MessageBoxResult.Yes) return;
        await Executar(async x => await x.SolicitarEntregador(pedidoViewModel.Dto.Id));
    }

    /// <summary>
    /// A courier can be asked for only on a delivery order with an iFood id that has never had a
    /// request recorded. A recorded false blocks both this and cancelling.
    /// </summary>
    private bool PodeSolicitarEntregador(PedidoViewModel pedidoViewModel) =>
        pedidoViewModel != null &&
        SituacaoPermiteEntregador(pedidoViewModel) &&
        pedidoViewModel.Dto.Tipo == TipoPedidoIfood.Delivery &&
        !pedidoViewModel.Dto.SolicitadoEntregador.HasValue &&
        !HelperString.IsNullOrEmpty(pedidoViewModel.Dto.IdIfood);

    /// <summary>
    /// Cancels a courier request after the user confirms.
    /// </summary>
    private async Task CancelarEntregador(PedidoViewModel pedidoViewModel)
    {
        var resultado = DialogoFactory.MostrarDialogoSimNao($"Cancelar solicitação de entregador do Ifood para o pedido '{pedidoViewModel.Dto.Numero}'?");
        if (resultado != MessageBoxResult.Yes) return;
        await Executar(async x => await x.CancelarEntregador(pedidoViewModel.Dto.Id));
    }

    /// <summary>
    /// Cancelling is allowed only while the recorded value is true.
    /// </summary>
    private bool PodeCancelarEntregador(PedidoViewModel pedidoViewModel) =>
        pedidoViewModel != null &&
        SituacaoPermiteEntregador(pedidoViewModel) &&
        pedidoViewModel.Dto.Tipo == TipoPedidoIfood.Delivery &&
        pedidoViewModel.Dto.SolicitadoEntregador == true;

    /// <summary>
    /// Confirmed and dispatched orders allow courier actions for everyone; stores also allow them
    /// for partly confirmed and in-transit orders.
    /// </summary>
    private bool SituacaoPermiteEntregador(PedidoViewModel pedidoViewModel) =>
        pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.Confirmado ||
        pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.Despachado ||
        (!isRestaurante && (
            pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.ConfirmadoParcialmente ||
            pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.EmTransito));
    #endregion;

    #region Cancelamento

    /// <summary>
    /// Gets the allowed cancellation reasons for this order from the server and lets the user pick
    /// one. Each option keeps the numeric code as key and "code - description" as its text. A null
    /// value from the combo dialog ends the cancellation.
    /// </summary>
    private async Task CancelarPedido(PedidoViewModel pedidoViewModel)
    {
        var opcoes = await _service
            .Canal<IPedidoIfoodModuleService, Task<IEnumerable<CancelationReasons>>>(service => service.ObterOpcoesCancelamento(pedidoViewModel.Dto.Id));

        var opcoesSelect = opcoes.Select(opcao => new KeyValuePair<int, string>(opcao.cancelCodeId.ToInt(), $"{opcao.cancelCodeId} - {opcao.description}")).ToList();
        var retorno = DialogoFactory.MostrarDialogoComboBox("Motivo do cancelamento do pedido", "Cancelar pedido", opcoesSelect, "Value", true);
        if (retorno.Value.IsNull()) return;

        //Para o motivo de cancelamento 801 o próprio Ifood exige uma descrição para o motivo
        var motivo = retorno.Value;
        if (retorno.Key == 801 && DialogoFactory.MostrarDialogoEntradaString(ref motivo, "Motivo do cancelamento do pedido", string.Empty, null, false, false, true, null, false, true) != MessageBoxResult.OK)
            return;

        // The handled notification is published after the request whatever Executar returned.
        await Executar(async x => await x.SolicitarCancelamento(pedidoViewModel.Dto.Id, motivo, retorno.Key));
        _eventPublisher.Publish(new NotificacaoAtendidaRequest(pedidoViewModel.Dto.Id, DadosSistema.NomeUsuario));
    }

    /// <summary>
    /// Cancelling is blocked for orders that are already cancelled, rejected, finished, dispatched,
    /// in transit or waiting on a customer request.
    /// </summary>
    private bool PodeCancelarPedido(PedidoViewModel pedidoViewModel) =>
        pedidoViewModel != null &&
        pedidoViewModel.Dto.Situacao != SituacaoPedidoIfood.Cancelado &&
        pedidoViewModel.Dto.Situacao != SituacaoPedidoIfood.Rejeitado &&
        pedidoViewModel.Dto.Situacao != SituacaoPedidoIfood.Despachado &&
        pedidoViewModel.Dto.Situacao != SituacaoPedidoIfood.Concluido &&
        pedidoViewModel.Dto.Situacao != SituacaoPedidoIfood.CanceladoAutomatico &&
        pedidoViewModel.Dto.Situacao != SituacaoPedidoIfood.CancelamentoSolicitadoPeloConsumidor &&
        pedidoViewModel.Dto.Situacao != SituacaoPedidoIfood.CancelamentoNegado &&
        pedidoViewModel.Dto.Situacao != SituacaoPedidoIfood.AlteracaoEnderecoSolicitadaPeloConsumidor &&
        pedidoViewModel.Dto.Situacao != SituacaoPedidoIfood.EmTransito;
    #endregion;

    #region Impressão

    /// <summary>
    /// Chooses the 56–58 mm layout for the 57 mm roll and the 79–80 mm layout for every other roll,
    /// using the configured left margin and roll setting.
    /// </summary>
    private void ImprimirPedido(PedidoViewModel pedidoViewModel)
    {
        IRelatorio relatorio = DadosSistema.TamanhoBobina != TamanhoBobina.Tamanho57
            ? new RelatorioPedidoIfood79Mm80Mm(pedidoViewModel.Dto, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
            : new RelatorioPedidoIfood56Mm57Mm58Mm(pedidoViewModel.Dto, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);

        _impressoraNaoFiscalService.Imprimir(relatorio);
    }

    private bool PodeImprimirPedido(PedidoViewModel pedidoViewModel) => pedidoViewModel.IsNotNull();
    #endregion;

    #region Faturar e Finalizar

    /// <summary>
    /// Publishes a request to bill the order at the point of sale, with the order's DTO.
    /// </summary>
    private void FaturarNoPdv(PedidoViewModel pedidoViewModel) =>
        _eventPublisher.Publish(FaturarPedidoIfoodPdvEvent.Solicitar(pedidoViewModel.Dto));

    /// <summary>
    /// Moves the order to the finished column on the server only. It needs its own permission,
    /// which is checked after the user has confirmed.
    /// </summary>
    private async Task FinalizarPedido(PedidoViewModel pedidoViewModel)
    {
        var resultado = DialogoFactory.MostrarDialogoSimNao($"Finalizar o pedido {pedidoViewModel.Dto.Numero}?\nAo finalizar, o pedido será removido do fluxo atual e movido para Finalizados.\nNenhuma atualização será enviada ao iFood.");
        if (resultado != MessageBoxResult.Yes)
            return;

        var permissao = _sessaoService
            .VerificarPermissao<PedidoIfood, PermitirFinalizarPedidoIfoodSemNotificar>();
        if (permissao == null)
            return;

        await Executar(async x => await x.Finalizar(pedidoViewModel.Dto.Id));
    }

    /// <summary>
    /// Any loaded order outside the finished column can be finished.
    /// </summary>
    private bool PodeFinalizarPedido(PedidoViewModel pedidoViewModel) => pedidoViewModel != null && pedidoViewModel.Coluna != ColunaFinalizados;
    /// <summary>
    /// Only orders not yet billed, and in one of the late states listed, can be billed.
    /// </summary>
    private bool PodeFaturarNoPdv(PedidoViewModel pedidoViewModel) =>
        pedidoViewModel != null &&
        !pedidoViewModel.Dto.Faturado &&
        (pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.Despachado ||
         pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.ConfirmadoParcialmente ||
         pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.ProntoParaRetirada ||
         pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.Entregue ||
         pedidoViewModel.Dto.Situacao == SituacaoPedidoIfood.Concluido);
    #endregion;

    #region Scroll

    /// <summary>
    /// Loads the next page when the user scrolls down to the end of the list; scrolling up or
    /// resizing does not trigger it.
    /// </summary>
    public async Task ScrollChanged(object obj)
    {
        if (obj is ScrollChangedEventArgs args && args.VerticalChange > 0)
        {
            //Ultimo item
            if (Math.Abs(args.VerticalOffset + args.ViewportHeight - args.ExtentHeight) > 1)
                return;

            //Não carrega mais quando os registros do banco de dados acabaram
            if (TotalRegistros < RegistrosPorPagina * Pagina)
                return;

            // Pagina is incremented before the search so PreencherLista appends instead of
            // clearing.
            Pagina++;
            await Pesquisar();
        }
    }

    #endregion;

    #region Confirmar Cancelamento / Alteração de Endereço

    /// <summary>
    /// The four calls below send the customer's cancellation or address change answer through
    /// Executar, so failures show an error dialog.
    /// </summary>
    private async Task AceitarCancelamentoFeitoPeloConsumidor(PedidoViewModel pedidoViewModel) =>
        await Executar(async x => await x.AceitarCancelamentoFeitoPeloConsumidor(pedidoViewModel.Dto.Id));

    private async Task NegarCancelamentoFeitoPeloConsumidor(PedidoViewModel pedidoViewModel) =>
        await Executar(async x => await x.NegarCancelamentoFeitoPeloConsumidor(pedidoViewModel.Dto.Id));

    private async Task AceitarAlteracaoEnderecoFeitoPeloConsumidor(PedidoViewModel pedidoViewModel, Address endereco) =>
        await Executar(async x => await x.AceitarAlteracaoEnderecoFeitoPeloConsumidor(pedidoViewModel.Dto.Id, endereco));

    private async Task NegarAlteracaoEnderecoFeitoPeloConsumidor(PedidoViewModel pedidoViewModel) =>
        await Executar(async x => await x.NegarAlteracaoEnderecoFeitoPeloConsumidor(pedidoViewModel.Dto.Id));
    #endregion;

    #endregion;

    #region Comandos
    public ICommand AbrirRestauranteCommand { get; set; }
    public ICommand FecharRestauranteCommand { get; set; }
    public ICommand EnviarCardapiosCommand { get; set; }
    public ICommand EnviarMenusCommand { get; set; }
    public ICommand AtualizarPrecosCommand { get; set; }
    public ICommand RemapearCardapioCommand { get; set; }
    public ICommand PesquisarCommand { get; set; }
    public ICommand ConfirmarPedidoCommand { get; set; }
    public ICommand TerminarPedidoCommand { get; set; }
    public ICommand MoverPedidoCommand { get; set; }
    public ICommand SolicitarEntregadorCommand { get; set; }
    public ICommand CancelarEntregadorCommand { get; set; }
    public ICommand CancelarPedidoCommand { get; set; }
    public ICommand ImprimirPedidoCommand { get; set; }
    public ICommand FaturarNoPdvCommand { get; set; }
    public ICommand FinalizarPedidoCommand { get; set; }
    public ICommand FocoNaPesquisaCommand { get; set; }

    public ICommand ScrollChangedCommand { get; set; }
    #endregion;


    /// <summary>
    /// Stops the actor system first, then releases the subscriptions and finally the base state.
    /// </summary>
    public override void Dispose()
    {
        _actorSystem.Finalizar();
        _disposable.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// Each navigation with parameters lets the base class handle them first and then reloads the
    /// board from page 1.
    /// </summary>
    protected override async void OnParametroInformado(object sender, NavigationParameters navigationParameters)
    {
        base.OnParametroInformado(sender, navigationParameters);
        await PesquisarPedidos();
    }
}
