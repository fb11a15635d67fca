/*
 * Loads the restaurant table map from a remote service and sorts each returned item by its
 * situation: open, no-consumption and issued tables go into Mesas, reserved ones into Reservadas
 * and blocked ones into Bloqueadas. Items in any other situation are dropped. The shortcut
 * commands then replace what Mesas shows with closed, blocked or reserved tables, and every path
 * except the blocked view reloads the map first. Navigation, slip printing and blocking all act on
 * a table number and then reload the map. Changing the selected table in Mesas pushes that table's
 * reservations to the reservation-list panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Timers;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.Comandas;
using MelriRa.Domain.Main.Aggregates.ConfiguracoesAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.Catracas.FactorySi;
using MelriRa.Infrastructure.Crosscutting.Service.Catracas.FactorySi.Types;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.ViewModels.Restaurante.MapaMesasContas;
using Prism.Regions;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Restaurante;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Events;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using System.Threading.Tasks;
using Otus.Infraestrutura.Services;

namespace Otus.Modulo.MapaMesas.ViewModels.Paineis
{
    /// <summary>
    /// Panel view model whose four shortcut commands can run only while Habilitado is true. Mesas
    /// is the list shown to the user, and Bloqueadas and Reservadas are side lists filled on every
    /// reload.
    /// </summary>
    public class PainelMapa : UpdateViewBindableBase, IPainel
    {
        private readonly IWService _service;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        /// <summary>
        /// Receives a view name, a completion callback and navigation parameters. Only
        /// NavegarRestaurante calls it, always with "RestauranteView" and an empty callback.
        /// </summary>
        private readonly Action<string, Action<NavigationResult>, NavigationParameters> _navegar;

        /// <summary>
        /// Preencher clears and refills all three lists on each reload, and the shortcut commands
        /// overwrite Mesas, so none of these lists keeps content across a refresh.
        /// </summary>
        public Lista<MesaViewModel> Mesas { get; set; } = new Lista<MesaViewModel>();
        public Lista<MesaViewModel> Bloqueadas { get; set; } = new Lista<MesaViewModel>();
        public Lista<MesaViewModel> Reservadas { get; set; } = new Lista<MesaViewModel>();

        public PainelMapa(IWService service, 
                          Seletor<IPainel> seletor, 
                          Action<string, Action<NavigationResult>, NavigationParameters> navegar,
                          IImpressoraNaoFiscalService impressoraNaoFiscalService,
                          IRepositoryRead<Pessoa> pessoaRepositoryRead)
        {
            _service = service;
            _navegar = navegar;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _pessoaRepositoryRead = pessoaRepositoryRead;

            // Runs on every selection change, including the repositioning that Preencher does
            // after each reload, so the reservation panel follows the selected table.
            Mesas.WhenAlterouItemSelecionado.Subscribe(itemSelecionado => seletor.Get<PainelListaReserva>().Preencher(itemSelecionado.Reservas));

            // Each of these four commands checks Habilitado before it can run, and Habilitar<T>
            // sets Habilitado from the right-hand selector's panel.
            CtrlF1Command = new AsyncCommand(AtualizarMapaMesas, () => Habilitado);
            CtrlF2Command = new AsyncCommand(PreencherMesasFechadas, () => Habilitado);
            CtrlF3Command = new DelegateCommand(PreencherBloqueadas, () => Habilitado, false);
            CtrlF5Command = new AsyncCommand(PreencherMesasReservadas, () => Habilitado);

            NavegarRestauranteCommand = new DelegateCommand<object>(NavegarRestaurante);
            EmitirPreviewConferenciaCommand = new DelegateCommand<object>(EmitirPreviewConferencia);
            EmitirConferenciaCommand = new DelegateCommand<object>(EmitirConferencia);

            // The 30-second auto-refresh is set up only when the client configuration enables it.
            // Observable.Interval ticks on a background scheduler, so each refresh is handed to
            // ThreadPrincipal.Executar to run there.
            if (DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().AtualizarMapaMesasContasAbertasAutomaticamente)
            {
                Observable.Interval(TimeSpan.FromSeconds(30))
                          .Subscribe(x => ThreadPrincipal.Executar(async () => await AtualizarMapaMesas()));
            }
        }

        /// <summary>
        /// async void keeps the IPainel signature. AtualizarMapaMesas catches its own exceptions,
        /// so none escape here.
        /// </summary>
        public async void Load() => await AtualizarMapaMesas();

        public async Task AtualizarMapaMesas()
        {
            try
            {
                // If the service call throws, Preencher is skipped. The three lists then keep
                // their previous content and the error is shown in a dialog.
                var result = await _service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMapaMesaDto>>>(service => service.ObterItensMapaMesas());
                Preencher(result);
            }
            catch (Exception ex) 
            {
                HelperException.ShowLastException(ex, "", false, false);
            }
        }
        
        private void Preencher(IEnumerable<ItemMapaMesaDto> result)
        {
            // The number 0 stands for "nothing selected", so a table numbered 0 would be handled
            // as no selection.
            var numeroMesaSelecionada = Mesas.PossuiItemSelecionado ? Mesas.ItemSelecionado.Numero : 0;

            Mesas.Limpar();
            Bloqueadas.Limpar();
            Reservadas.Limpar();

            // Items are sorted by ascending table number, so all three lists fill in number order
            // whatever order the service returns them in.
            foreach (var item in result.OrderBy(x => x.NumeroMesa))
            {
                if (item.Situacao == SituacaoMesaConta.Aberta)
                {
                    Mesas.Adicionar(new MesaAbertaViewModel(item.ReservasMesa, 
                                                            item.NumeroMesa, 
                                                            item.NumeroMesaMobile,
                                                            item.TituloAutoAtendimento,
                                                            item.Total, 
                                                            item.DataHoraAbertura,
                                                            item.IsDelivery,
                                                            EmitirConferencia,
                                                            null,
                                                            NavegarRestaurante));
                }
                else if (item.Situacao == SituacaoMesaConta.Reservada)
                {
                    Reservadas.Adicionar(new MesaReservadaViewModel(item.ReservasMesa, 
                                                                    item.NumeroMesa, 
                                                                    item.TituloAutoAtendimento, 
                                                                    item.IsDelivery,
                                                                    EmitirConferencia,
                                                                    null,
                                                                    NavegarRestaurante));
                }
                else if (item.Situacao == SituacaoMesaConta.SemConsumo)
                {
                    Mesas.Adicionar(new MesaSemConsumoViewModel(item.ReservasMesa, 
                                                                item.NumeroMesa, 
                                                                item.NumeroMesaMobile, 
                                                                item.TituloAutoAtendimento,
                                                                item.Total,
                                                                item.IsDelivery,
                                                                EmitirConferencia,
                                                                null,
                                                                NavegarRestaurante));
                }
                else if (item.Situacao == SituacaoMesaConta.Emitida)
                {
                    Mesas.Adicionar(new MesaContaEmitidaViewModel(item.ReservasMesa, 
                                                                  item.NumeroMesa, 
                                                                  item.NumeroMesaMobile,
                                                                  item.TituloAutoAtendimento,
                                                                  item.Total,
                                                                  item.IsDelivery,
                                                                  EmitirConferencia,
                                                                  null,
                                                                  NavegarRestaurante));
                }
                else if (item.Situacao == SituacaoMesaConta.Bloqueada)
                {
                    // Blocked tables get null in the last argument, where every other kind gets
                    // NavegarRestaurante.
                    Bloqueadas.Adicionar(new MesaBloqueadaViewModel(item.ReservasMesa, 
                                                                    item.NumeroMesa, 
                                                                    item.NumeroMesaMobile,
                                                                    item.TituloAutoAtendimento,
                                                                    item.Total,
                                                                    item.IsDelivery,
                                                                    EmitirConferencia,
                                                                    null,
                                                                    null));
                }
            }

            // Restores the earlier selection by table number. For example, if table 12 was
            // selected before the reload, Posicionar looks for 12 in the new list. With no earlier
            // selection, the first table is selected.
            if (numeroMesaSelecionada == 0)
                Mesas.PosicionarNoPrimeiro();
            else
                Mesas.Posicionar(x => x.Numero.Equals(numeroMesaSelecionada));
        }

        /// <summary>
        /// Closed tables are the numbers from 1 to the configured table count that are not in Mesas
        /// after a reload. For example, with a count of 5 and tables 2 and 4 in Mesas, the result
        /// is 1, 3 and 5. Reserved and blocked tables are kept outside Mesas, so they also show up
        /// here as closed.
        /// </summary>
        private async Task PreencherMesasFechadas()
        {
            await AtualizarMapaMesas();

            var numerosMesasAbertas = Mesas.Itens.Select(x => x.Numero).ToListEmptyWhenNull();

            Mesas.Limpar();

            var numerosMesasTodas = new List<long>();
            // A configured count of 0 or less gives an empty range, so no closed tables are shown.
            for (long i=1; i<=DadosSistema.ConfiguracaoDto.Saida.NumeroMesas.Valor; i++) numerosMesasTodas.Add(i);

            Mesas.Adicionar(numerosMesasTodas.Except(numerosMesasAbertas).Select(x => new MesaFechadaViewModel(x, false)));
        }

        /// <summary>
        /// No reload happens here, so the list comes from whatever Bloqueadas held after the last
        /// call to Preencher.
        /// </summary>
        private void PreencherBloqueadas()
        {
            Mesas.Limpar();
            Mesas.Adicionar(Bloqueadas.Itens);
        }

        /// <summary>
        /// Reloads first so that Reservadas is current, then shows those tables in place of the
        /// main list.
        /// </summary>
        private async Task PreencherMesasReservadas()
        {
            await AtualizarMapaMesas();

            Mesas.Limpar();
            Mesas.Adicionar(Reservadas.Itens);
        }

        /// <summary>
        /// The command parameter must be the panel itself. Any other object, or null, makes this a
        /// no-op.
        /// </summary>
        private void NavegarRestaurante(object obj)
        {
            var painel = obj as PainelMapa;
            if (painel == null) return;

            NavegarRestaurante(painel.Mesas.ItemSelecionado);
        }

        private void NavegarRestaurante(MesaViewModel obj)
        {
            // A null selection does nothing. A user without the Restaurante/Visualizar permission
            // gets an "access denied" dialog and no navigation.
            if (obj.IsNull()) return;

            if (!DadosSistema.VerificarPermissao<Restaurante, Visualizar>())
            {
                DialogoFactory.MostrarDialogoConfirma("Acesso negado!", false);
                return;
            }

            // The table number travels as a string under "Comanda". BloquearNavegacaoPessoa is
            // always sent as true.
            var parameters = new NavigationParameters()
            {
                { "BloquearNavegacaoPessoa", true },
                { "Comanda", obj.Numero.ToString() }
            };

            _navegar("RestauranteView", navigationResult => { }, parameters);

            // Published right after the navigate call, without waiting for its callback.
            DadosSistema.GetEventPublisher().Publish(new OcultarLogo(true));
        }

        /// <summary>
        /// async void entry point. Every failure, including the service call and the reload, is
        /// caught below and shown in a dialog.
        /// </summary>
        public async void BloquearMesaContaCliente()
        {
            try
            {
                var numeroMesaContaString = "";
                // Any dialog result other than OK cancels with no service call.
                if (DialogoFactory.MostrarDialogoEntradaString(ref numeroMesaContaString, $"Informe o número da {DadosSistema.TipoRestaurante} para bloquear", $"Bloquear {DadosSistema.TipoRestaurante}", 
                                                               null, false, true, true) != System.Windows.MessageBoxResult.OK)
                    return;

                long numeroMesaConta;
                // The TryParse result is not checked. Text that is not a number leaves
                // numeroMesaConta at 0, and 0 is what gets sent to the service and written to the
                // turnstile file.
                long.TryParse(numeroMesaContaString, out numeroMesaConta);

                // The order matters: block on the server, reload the map, write the turnstile
                // file, then select the table. Selecting before the reload would be undone by the
                // clear and refill in Preencher.
                _service.Canal<IBloqueioMesaContaClienteModuleService>(service => service.Bloquear(numeroMesaConta, DadosSistema.TipoMesaConta));
                await AtualizarMapaMesas();

                CriarArquivoCatraca(numeroMesaConta.ToString(), Evento.BloquearMesaConta);

                Mesas.Posicionar(x => x.Numero.Equals(numeroMesaConta));
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "", false, false);
            }
        }

        /// <summary>
        /// Fetches the server configuration on every call. When the turnstile directory is null or
        /// empty, no file is written.
        /// </summary>
        private void CriarArquivoCatraca(string numero, Evento evento)
        {
            var configuracao = _service.Canal<IConfiguracaoServidorModuleService, ConfiguracaoServidorDto>(service => service.Obter());
            var caminho = configuracao.Catraca.Diretorio;
            if (String.IsNullOrEmpty(caminho)) return;

            // Builds and saves the file in one chain from the path, the table number as text, the
            // event and the configured access-control status after collection.
            ArquivoCatracaFactorySi.Criar().ComCaminhoDoArquivo(caminho)
                                           .ComNumero(numero)
                                           .ComEvento(evento)
                                           .ComControleAcesso(configuracao.Catraca.StatusComandaAposRecolhimento.Valor)
                                           .Salvar();
        }

        /// <summary>
        /// Mirror of BloquearMesaContaCliente. It uses the same dialog, parse, reload and turnstile
        /// sequence, but calls Desbloquear and records the unblock event.
        /// </summary>
        public async void DesbloquearMesaContaCliente()
        {
            try
            {
                var numeroMesaContaString = "";
                if (DialogoFactory.MostrarDialogoEntradaString(ref numeroMesaContaString, $"Informe o número da {DadosSistema.TipoRestaurante} para desbloquear", $"Desbloquear {DadosSistema.TipoRestaurante}", 
                                                               null, false, true, true) != System.Windows.MessageBoxResult.OK)
                    return;

                long numeroMesaConta;
                // Text that is not a number also leaves numeroMesaConta at 0 here, and that 0 is
                // what the unblock request sends.
                long.TryParse(numeroMesaContaString, out numeroMesaConta);

                _service.Canal<IBloqueioMesaContaClienteModuleService>(service => service.Desbloquear(numeroMesaConta, DadosSistema.TipoMesaConta));
                await AtualizarMapaMesas();

                CriarArquivoCatraca(numeroMesaConta.ToString(), Evento.DesbloquearMesaConta);

                Mesas.Posicionar(x => x.Numero.Equals(numeroMesaConta));
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "", false, false);
            }
        }

        #region TeclasDeAtalho

        public ICommand CtrlF1Command { get; set; }
        public ICommand CtrlF2Command { get; set; }
        public ICommand CtrlF3Command { get; set; }
        public ICommand CtrlF5Command { get; set; }
        public ICommand NavegarRestauranteCommand { get; set; }
        public ICommand EmitirPreviewConferenciaCommand { get; set; }
        public ICommand EmitirConferenciaCommand { get; set; }

        #endregion

        /// <summary>
        /// FecharMethod and UnLoad do nothing for this panel, and PodeVoltar always returns false.
        /// </summary>
        public void FecharMethod() { }
        public void UnLoad() { }
        public bool PodeVoltar() => false;
        /// <summary>
        /// Habilitado is a bindable property. Changing it affects the CanExecute checks of the four
        /// shortcut commands.
        /// </summary>
        public bool Habilitado
        {
            get => GetProperty(() => Habilitado);
            set => SetProperty(() => Habilitado, value);
        }
        public void Habilitar<T>(Seletor<IPainel> seletorDireito) => Habilitado = seletorDireito.Painel.Is<T>();

        /// <summary>
        /// The command parameter must be the panel. The slip for the selected table is printed with
        /// preview turned on.
        /// </summary>
        private void EmitirPreviewConferencia(object obj)
        {
            var painel = obj as PainelMapa;
            if (painel == null) return;

            EmitirConferencia(painel.Mesas.ItemSelecionado, true);
        }

        /// <summary>
        /// A null table returns without starting any work.
        /// </summary>
        private void EmitirConferencia(MesaViewModel obj, bool mostrarPreview)
        {
            if (obj.IsNull()) return;

            // Printing runs on a thread-pool task. The map reload is queued through
            // ThreadPrincipal only after printing finishes without throwing.
            Task.Factory.StartNew(() =>
            {
                new ImpressaoConferenciaMesaService(_impressoraNaoFiscalService, _pessoaRepositoryRead)
                        .ImprimirConferenciaMesaConta(obj.Numero, mostrarPreview);

                ThreadPrincipal.Executar(async () => await AtualizarMapaMesas());
            }).ContinueWith(task =>
            {
                // An exception from printing skips the reload. It reaches here wrapped in the
                // task's AggregateException and is shown in a dialog.
                if (task.IsFaulted)
                    HelperException.ShowLastException(task.Exception, "", false, false);
            });
        }

        /// <summary>
        /// Command entry that prints the selected table's slip directly, without preview. A
        /// parameter that is not the panel makes this a no-op.
        /// </summary>
        private void EmitirConferencia(object obj)
        {
            var painel = obj as PainelMapa;
            if (painel == null) return;

            EmitirConferencia(painel.Mesas.ItemSelecionado, false);
        }
    }
}
