/*
 * Drives the order panel: it loads the production environments from the service, restores the last
 * chosen one from the XML config, and shows that environment's order items grouped into
 * PedidoViewModel cards. Several paths lead to OnSelecionouAmbienteProducao, which reloads Pedidos
 * on a background thread and swaps the list on the UI thread through ThreadPrincipal: selection
 * changes, AtualizarCommand, published AtualizarItensPedidosRequest events and every status
 * change. Delivered items are remembered in UltimosItensEntregues so Desfazer can set them to
 * Estornado. Dispose stops the actor system and releases the subscription and both lists.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;
using System.Threading.Tasks;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using System.Linq;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using System.Windows;
using Otus.Infraestrutura.Models;
using System.IO;
using Otus.Infraestrutura.Models.DadosSistema;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Actor;
using Otus.Modulo.PainelPedidos.Actors;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Enum.Mensagem;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;

namespace Otus.Modulo.PainelPedidos.ViewModels
{
    public class PainelPedidoPrincipalViewModel : BaseMinimizar
    {
        private readonly IWService _service;
        private ConfiguracaoAmbienteProducao _configuracao;
        private IDisposable _subscribe;
        private PainelPedidoActorSystem _painelPedidoActorSystem;      

        public PainelPedidoPrincipalViewModel(IWService service, IClientActorSystem actorSystem, IEventPublisher eventPublisher)
        {
            _service = service;

            AmbientesProducao = new Lista<ImpressoraDto>();
            Pedidos = new Lista<PedidoViewModel>();
            // A non-null selection is saved to the XML file before its orders load. A null
            // selection still reaches OnSelecionouAmbienteProducao, which returns early and leaves
            // Pedidos as it was.
            _subscribe = AmbientesProducao.WhenAlterouItemSelecionado.Subscribe((ambienteProducaoDto) =>
            {
                if (HelperObject.IsNotNull(ambienteProducaoDto))
                {
                    SalvarConfiguracao(ambienteProducaoDto);
                }
                OnSelecionouAmbienteProducao(ambienteProducaoDto);
            });

            // CarregarConfiguracao runs synchronously before the load thread starts, so
            // _configuracao is already set when the environments arrive and the saved id is
            // chosen.
            CarregarConfiguracao();
            ObterAmbientesProducao();
            AtualizarCommand = new AsyncCommand(Atualizar, PodeAtualizar);
            DesfazerCommand = new DelegateCommand(Desfazer, PodeDesfazer);

            // Plays the configured notification sound, then reloads the current environment. The
            // sound is the option whose Codigo equals the setting's Valor; its Descricao is mapped
            // to a SomNotificacao member by Description.
            eventPublisher.GetEvent<AtualizarItensPedidosRequest>(request =>
            {
                AlertaSonoro.TocarSomNotificacao(HelperEnum.RetornarValorPelaDescription<SomNotificacao>(
                    ConfiguracaoDto.Geral.SomAlertaNotificacao.Opcoes.FirstOrDefault(x => x.Codigo.Equals(ConfiguracaoDto.Geral.SomAlertaNotificacao.Valor)).Descricao));
                OnSelecionouAmbienteProducao(AmbientesProducao.ItemSelecionado);
            });
            _painelPedidoActorSystem = HelperObject.To<PainelPedidoActorSystem>(actorSystem);
            // The ?. skips Iniciar when the conversion at the line above gives null.
            _painelPedidoActorSystem?.Iniciar();

            UltimosItensEntregues = new Lista<ItemPedidoRestauranteDto>();
        }

        /// <summary>
        /// The undo button is enabled only while a delivered batch is remembered. That batch is
        /// replaced on each Entregue and cleared after an undo.
        /// </summary>
        private bool PodeDesfazer()
        {
            return UltimosItensEntregues.Numero > 0;
        }

        private void Desfazer()
        {
            // The prompt names the table or account of the first remembered item. All remembered
            // items come from one AlterarSituacao call.
            var resultado = DialogoFactory.MostrarDialogoSimNao($"Desfazer a entrega do pedido {UltimosItensEntregues.Itens.FirstOrDefault()?.NumeroMesaConta}?");

            if (resultado != MessageBoxResult.Yes)
            {
                return;
            }

            // The items are copied because AlterarSituacao reads them on another thread, which can
            // run after UltimosItensEntregues.Limpar below has emptied the original list.
            var itensParaEstornar = new List<ItemPedidoRestauranteDto>();
            itensParaEstornar.AddRange(UltimosItensEntregues.Itens);

            AlterarSituacao(itensParaEstornar, SituacaoItemPedidoRestaurante.Estornado);

            UltimosItensEntregues.Limpar();

            // This message shows as soon as the background update starts, not when it finishes.
            DialogoFactory.MostrarDialogoConfirma("Atenção! Todos os itens do pedido voltaram para a situação estornado.");
        }

        public Lista<ItemPedidoRestauranteDto> UltimosItensEntregues { get => GetProperty(() => UltimosItensEntregues); set => SetProperty(() => UltimosItensEntregues, value); }

        public Lista<ImpressoraDto> AmbientesProducao { get; set; }

        public Lista<PedidoViewModel> Pedidos { get; set; }

        private void CarregarConfiguracao()
        {
            // Without the file, _configuracao stays null and ObterAmbientesProducao selects the
            // first environment.
            if (!File.Exists(ConfiguracaoAmbienteProducao.NomeArquivo))
            {
                return;
            }

            _configuracao = (ConfiguracaoAmbienteProducao)HelperXml.Ler(ConfiguracaoAmbienteProducao.NomeArquivo, typeof(ConfiguracaoAmbienteProducao));
        }

        private bool PodeAtualizar()
        {
            return HelperObject.IsNotNull(AmbientesProducao) && AmbientesProducao.PossuiItemSelecionado;
        }

        private async Task Atualizar()
        {
            // OnSelecionouAmbienteProducao only starts its own thread, so the awaited task ends
            // once the reload is launched, not when the orders arrive.
            await new TaskFactory()
              .StartNew(() => OnSelecionouAmbienteProducao(AmbientesProducao.ItemSelecionado));
        }

        private void ObterAmbientesProducao()
        {
            LoaderProcessoService.MostrarLoader("Carregando ambientes de produção...");

            var thread = new Thread(() =>
            {
                try
                {
                    // The dedicated thread blocks on Result. Every change to the environment list
                    // then happens on the UI thread.
                    var r = _service.Canal((IPainelPedidosModuleService service) => service.ObterAmbientesProducao()).Result;

                    ThreadPrincipal.Executar(() =>
                    {
                        // With no environments, the user is told and the view closes. No selection
                        // is made, so no orders load.
                        if (!r.Any())
                        {
                            DialogoFactory.MostrarDialogoConfirma("Nenhum ambiente de produção cadastrado.");
                            this.FecharView();
                            return;
                        }
                        // Items are added without a selection. Then exactly one branch picks it:
                        // the first item when no id was saved, otherwise the item whose Id equals
                        // the saved id.
                        AmbientesProducao.AdicionarSemPosicionar(r);
                        if (string.IsNullOrEmpty(_configuracao?.IdSelecionado))
                        {
                            AmbientesProducao.PosicionarNoPrimeiro();
                            return;
                        }
                        AmbientesProducao.Posicionar(x => x.Id.Equals(_configuracao.IdSelecionado));
                    });
                }
                catch (Exception exception)
                {
                    ThreadPrincipal.Executar(() => exception.ShowLastException());
                }
                finally
                {
                    // The finally block hides the loader on success, on error and on an empty
                    // result. The UI callback above may still be queued at that point.
                    LoaderProcessoService.EsconderLoader();
                }
            });

            thread.Start();
        }

        private void OnSelecionouAmbienteProducao(ImpressoraDto impressoraDto)
        {
            LoaderProcessoService.MostrarLoader("Carregando pedidos...");

            var thread = new Thread(() =>
            {
                try
                {
                    if (impressoraDto == null)
                        return;

                    var r = _service.Canal((IPainelPedidosModuleService service) => service.Obter(impressoraDto.Id)).Result;

                    // Items that match on situation, account, table, order number, delivery flag,
                    // customer name, ticket and self-service title share one card. For example,
                    // order 12 with three items in one situation and one item in another gives two
                    // cards. AlterarSituacao is passed in so each card can change its items'
                    // status.
                    var viewModels = r
                        .GroupBy(g => new { g.Situacao, g.NumeroMesaConta, g.NumeroMesa, g.NumeroPedido, g.Delivery, g.PessoaNome, g.Senha, g.TituloAutoAtendimento })
                        .Select(itemPedidoRestaurante => new PedidoViewModel
                                (
                                    itemPedidoRestaurante.Key.NumeroMesaConta,
                                    itemPedidoRestaurante.Key.NumeroMesa,
                                    itemPedidoRestaurante.Key.Situacao,
                                    itemPedidoRestaurante.Key.NumeroPedido,
                                    itemPedidoRestaurante,
                                    AlterarSituacao,
                                    itemPedidoRestaurante.Key.Delivery,
                                    itemPedidoRestaurante.Key.PessoaNome,
                                    itemPedidoRestaurante.Key.Senha,
                                    itemPedidoRestaurante.Key.TituloAutoAtendimento
                                ))
                                .ToList();

                    // Clearing and refilling happen in one UI-thread call, so the list is replaced
                    // as a whole.
                    ThreadPrincipal.Executar(() =>
                    {
                        Pedidos.Limpar();
                        Pedidos.Adicionar(viewModels);
                    });
                }
                catch (Exception exception)
                {
                    ThreadPrincipal.Executar(() => exception.ShowLastException());
                }
                finally
                {
                    // The time is set in the finally block, so it also changes after an error or a
                    // null selection. The format is day/month/year and 24-hour hours:minutes.
                    UltimaAtualizacaoLista = DateTime.Now.ToString("dd/MM/yyyy HH:mm");
                    LoaderProcessoService.EsconderLoader();
                }
            });

            thread.Start();
        }

        public string UltimaAtualizacaoLista { get => GetProperty(() => UltimaAtualizacaoLista); set => SetProperty(() => UltimaAtualizacaoLista, value); }

        private static void SalvarConfiguracao(EntityBaseDto impressoraDto)
        {
            // Overwrites the whole XML file with just this item's Id.
            HelperXml.GerarArquivo(new ConfiguracaoAmbienteProducao(impressoraDto.Id), ConfiguracaoAmbienteProducao.NomeArquivo);
        }

        private void AlterarSituacao(IEnumerable<ItemPedidoRestauranteDto> itens, SituacaoItemPedidoRestaurante situacao)
        {
            var thread = new Thread(() =>
            {
                LoaderProcessoService.MostrarLoader("Processando...");
                try
                {
                    _service.Canal((IPainelPedidosModuleService service) => service.AlterarSituacao(itens, situacao));

                    // Only Entregue batches are kept, and each one replaces the previous batch, so
                    // only the latest delivery can be undone.
                    if (situacao == SituacaoItemPedidoRestaurante.Entregue)
                    {
                        UltimosItensEntregues.Limpar();
                        UltimosItensEntregues.Adicionar(itens);
                    }

                    // Every status change reloads the current environment, which starts another
                    // thread with its own loader.
                    OnSelecionouAmbienteProducao(AmbientesProducao.ItemSelecionado);
                }
                catch (Exception exception)
                {
                    exception.ShowLastException();
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                }
            });

            thread.Start();
        }

        /// <summary>
        /// Stopping the actor system and disposing the subscription first means later selection
        /// changes neither save nor reload. Only then are the lists and the base disposed.
        /// </summary>
        public override void Dispose()
        {
            _painelPedidoActorSystem?.Finalizar();
            _painelPedidoActorSystem = null;

            _subscribe.Dispose();
            _subscribe = null;

            AmbientesProducao.Dispose();
            Pedidos.Dispose();

            base.Dispose();
        }

        public ICommand AtualizarCommand { get; set; }
        public ICommand DesfazerCommand { get; set; }
    }
}
