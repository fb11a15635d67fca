/*
 * Keeps a paged, newest-first list of notifications for a view. The constructor takes the messages
 * held by the message actor system and keeps every non-Aviso message. It also keeps the Aviso
 * messages that belong to the logged user or the logged company, depending on the scheduling
 * configuration, and then shows the first page. Two event subscriptions keep the full list
 * (_notificacoes) and the displayed Lista in step: incoming messages are inserted at the top, and
 * attended ones are removed before the page is topped up. Scrolling to the bottom raises the
 * displayed count by one page, and the commands attend, navigate, preview a report or attend
 * everything.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.Parameters;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Modulo.Mensagens.Report;
using Prism.Regions;
using Otus.Infraestrutura.Actors.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Mensagens.ViewModels
{
    public class NotificacaoListaViewModel : NavigationBase
    {
        /// <summary>
        /// Size of the first page and of each load triggered by scrolling.
        /// </summary>
        private const int TamanhoPagina = 100;
        private readonly IMensagemClientActorSystem _mensagemClientActorSystem;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        /// <summary>
        /// Full filtered set, newest first; CompletarPagina copies from it into Lista starting at
        /// index Lista.Numero, so both must keep the same order.
        /// </summary>
        private readonly List<NotificacaoMensagem> _notificacoes;
        /// <summary>
        /// Target count for Lista; CompletarPagina fills up to the smaller of this and
        /// _notificacoes.Count.
        /// </summary>
        private int _quantidadeExibida = TamanhoPagina;

        public NotificacaoListaViewModel(
            IMensagemClientActorSystem mensagemClientActorSystem,
            IEventPublisher eventPublisher,
            IImpressaoRelatorioService impressaoRelatorioService)
            : base("Notificações")
        {
            _mensagemClientActorSystem = mensagemClientActorSystem;
            _impressaoRelatorioService = impressaoRelatorioService;
            Lista = new Lista<NotificacaoMensagem>();

            // Mensagens may be null, so an empty list is used instead and the filters below still
            // run.
            var mensagens = mensagemClientActorSystem.Mensagens?.Values.ToList() ?? new List<NotificacaoMensagem>();

            // In Usuario mode Aviso messages are matched on the logged user; in any other mode
            // they are matched on the logged company's Id.
            var avisos = DadosSistema.ConfiguracaoDto.Geral.TipoAgendamento.Valor == (int) TipoAgendamento.Usuario
                ? mensagens.Where(x => x.TipoMensagemNotificacao == TipoMensagemNotificacao.Aviso && x.IdUsuario == DadosSistema.IdUsuario)
                : mensagens.Where(x => x.TipoMensagemNotificacao == TipoMensagemNotificacao.Aviso && x.IdEmpresa == DadosSistema.EmpresaLogada.Id);

            // Non-Aviso messages are kept without filtering, and the merged set is sorted by
            // DataHora descending.
            _notificacoes = mensagens
                .Where(x => x.TipoMensagemNotificacao != TipoMensagemNotificacao.Aviso)
                .Concat(avisos)
                .OrderByDescending(x => x.DataHora)
                .ToList();

            // Starting from an empty Lista this adds up to 100 items; with 40 messages it adds all
            // 40.
            CompletarPagina();
            Lista.PosicionarNoPrimeiro();

            // Each incoming message is handled inside ThreadPrincipal.Executar, because the
            // handler changes both lists and raises Resumo.
            eventPublisher
                .GetEvent<MensagemResponse>()
                .Subscribe(response =>
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        // A new ListaCaixa message first attends every ListaCaixa notification
                        // already held; Requisicao and NovoPedido below follow the same pattern
                        // before the new message is inserted.
                        if (response.Mensagem.TipoMensagemNotificacao == TipoMensagemNotificacao.ListaCaixa)
                        {
                            var requisicao = _notificacoes.Where(x => x.TipoMensagemNotificacao == TipoMensagemNotificacao.ListaCaixa).ToListEmptyWhenNull();
                            if (requisicao.Any())
                            {
                                foreach (var msg in requisicao)
                                {
                                    _mensagemClientActorSystem.Atender(msg);
                                }
                            }
                        }

                        if (response.Mensagem.TipoMensagemNotificacao == TipoMensagemNotificacao.Requisicao)
                        {
                            var requisicao = _notificacoes.Where(x => x.TipoMensagemNotificacao == TipoMensagemNotificacao.Requisicao).ToListEmptyWhenNull();
                            if (requisicao.Any())
                            {
                                foreach (var msg in requisicao)
                                {
                                    _mensagemClientActorSystem.Atender(msg);
                                }
                            }
                        }

                        if (response.Mensagem.TipoMensagemNotificacao == TipoMensagemNotificacao.NovoPedido)
                        {
                            var requisicao = _notificacoes.Where(x => x.TipoMensagemNotificacao == TipoMensagemNotificacao.NovoPedido).ToListEmptyWhenNull();
                            if (requisicao.Any())
                            {
                                foreach (var msg in requisicao)
                                {
                                    _mensagemClientActorSystem.Atender(msg);
                                }
                            }
                        }

                        // An Aviso for another company (Empresa mode) or another user (Usuario
                        // mode) leaves the handler through return, so it is never inserted.
                        if (response.Mensagem.TipoMensagemNotificacao == TipoMensagemNotificacao.Aviso)
                        {
                            if (DadosSistema.ConfiguracaoDto.Geral.TipoAgendamento.Valor == (int) TipoAgendamento.Empresa &&
                                response.Mensagem.IdEmpresa != DadosSistema.EmpresaLogada.Id)
                            {
                                return;
                            }

                            if (DadosSistema.ConfiguracaoDto.Geral.TipoAgendamento.Valor == (int) TipoAgendamento.Usuario &&
                                response.Mensagem.IdUsuario != DadosSistema.IdUsuario)
                            {
                                return;
                            }
                        }

                        // For this type only earlier notifications with the same Identificador are
                        // attended, not every one of the type.
                        if (response.Mensagem.TipoMensagemNotificacao == TipoMensagemNotificacao.NotificacaoPorIdentificador)
                        {
                            var requisicao = _notificacoes.Where(x => x.TipoMensagemNotificacao == TipoMensagemNotificacao.NotificacaoPorIdentificador && x.Identificador == response.Mensagem.Identificador).ToListEmptyWhenNull();
                            if (requisicao.Any())
                            {
                                foreach (var msg in requisicao)
                                {
                                    _mensagemClientActorSystem.Atender(msg);
                                }
                            }
                        }

                        // Inserting at index 0 in both lists keeps them in the same newest-first
                        // order. Lista may then hold more than _quantidadeExibida, and
                        // CompletarPagina never trims it.
                        _notificacoes.Insert(0, response.Mensagem);
                        Lista.Inserir(0, response.Mensagem);
                        Lista.PosicionarNoPrimeiro();
                        RaisePropertyChanged(() => Resumo);
                    });
                });

            // An attended notification is removed by Id from both lists, and CompletarPagina pulls
            // the next hidden item into view. With 250 held and 100 shown, one removal leaves 249
            // and 99, so qtd = min(100, 249) - 99 = 1 and the item at index 99 is added.
            eventPublisher
                .GetEvent<NotificacaoAtendidaResponse>()
                .Subscribe(response =>
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        _notificacoes.RemoveAll(x => x.Id.Equals(response.IdMensagem));
                        var mensagem = Lista.Itens.FirstOrDefault(x => x.Id.Equals(response.IdMensagem));
                        Lista.Remover(mensagem);
                        CompletarPagina();
                    });
                });

            // Atender, NavegarView and GerarRelatorio take the notification as the command
            // parameter; ScrollChanged receives the raw scroll event args.
            AtenderCommand = new DelegateCommand<NotificacaoMensagem>(Atender, PodeAtender);
            NavegarViewCommand = new DelegateCommand<NotificacaoMensagem>(NavegarView, PodeNavegarView);
            GerarRelatorioCommand = new DelegateCommand<NotificacaoMensagem>(GerarRelatorio, PodeGerarRelatorio);
            ExcluirTodasCommand = new DelegateCommand(ExcluirTodas);
            ScrollChangedCommand = new DelegateCommand<object>(CarregarMais);
        }

        /// <summary>
        /// Counts how many items Lista is short of its target and appends that many from
        /// _notificacoes, skipping the Lista.Numero items already shown. With target 200, 350 held
        /// and 100 shown, it adds items 100 to 199. A zero or negative result adds nothing.
        /// </summary>
        private void CompletarPagina()
        {
            var qtd = Math.Min(_quantidadeExibida, _notificacoes.Count) - Lista.Numero;

            if (qtd > 0)
            {
                Lista.AdicionarSemPosicionar(_notificacoes.Skip(Lista.Numero).Take(qtd));
            }

            RaisePropertyChanged(() => Resumo);
        }

        private void CarregarMais(object obj)
        {
            // Only downward scroll events are considered; any other parameter type or an upward or
            // zero change returns.
            var eventArgs = obj as ScrollChangedEventArgs;

            if (eventArgs == null || !(eventArgs.VerticalChange > 0))
            {
                return;
            }

            // The view counts as scrolled to the bottom when offset plus viewport height is within
            // 1 of the extent height. For example, extent 2000, viewport 500 and offset 1499.5
            // differ by 0.5, so a page loads.
            if (Math.Abs(eventArgs.VerticalOffset + eventArgs.ViewportHeight - eventArgs.ExtentHeight) > 1)
            {
                return;
            }

            // Nothing is loaded once every held notification is shown.
            if (Lista.Numero >= _notificacoes.Count)
            {
                return;
            }

            // The new target counts from the current Lista.Numero, so items inserted by events
            // since the last load are included.
            _quantidadeExibida = Lista.Numero + TamanhoPagina;

            CompletarPagina();
        }

        public Lista<NotificacaoMensagem> Lista { get => GetProperty(() => Lista); set => SetProperty(() => Lista, value); }

        /// <summary>
        /// Empty when everything is displayed; otherwise, for example, "Exibindo 100 de 250
        /// notificações".
        /// </summary>
        public string Resumo
        {
            get
            {
                if (_notificacoes.Count <= Lista.Numero)
                {
                    return string.Empty;
                }

                return string.Format("Exibindo {0} de {1} notificações",  Lista.Numero, _notificacoes.Count);
            }
        }

        public ICommand AtenderCommand { get; set; }

        public ICommand ScrollChangedCommand { get; set; }

        public ICommand ExcluirTodasCommand { get; set; }

        public ICommand<NotificacaoMensagem> NavegarViewCommand { get; set; }

        public ICommand<NotificacaoMensagem> GerarRelatorioCommand { get; set; }

        private bool PodeAtender(NotificacaoMensagem arg)
        {
            return arg != null;
        }

        private void Atender(NotificacaoMensagem notificacao)
        {
            _mensagemClientActorSystem.Atender(notificacao);
        }

        /// <summary>
        /// URL and popup types are enabled without a NavegarView; every other type needs a
        /// non-empty NavegarView.
        /// </summary>
        private bool PodeNavegarView(NotificacaoMensagem arg)
        {
            if (arg.IsNotNull() && (arg.TipoMensagemNotificacao == TipoMensagemNotificacao.AbrirUrlNoNavegador || arg.TipoMensagemNotificacao == TipoMensagemNotificacao.MostrarMensagemPopup))
            {
                return true;
            }

            return arg.IsNotNull() && !string.IsNullOrEmpty(arg.NavegarView);
        }

        /// <summary>
        /// NotificacaoPorIdentificador is attended without asking; URL and popup types only try to
        /// open a link and return; every other type asks before removing. Only the first and last
        /// of these reach the navigation below.
        /// </summary>
        private void NavegarView(NotificacaoMensagem obj)
        {
            switch (obj.TipoMensagemNotificacao)
            {
                case TipoMensagemNotificacao.NotificacaoPorIdentificador:
                    _mensagemClientActorSystem.Atender(obj);
                    break;
                case TipoMensagemNotificacao.AbrirUrlNoNavegador:
                case TipoMensagemNotificacao.MostrarMensagemPopup:
                    // Mensagem is trimmed and must parse as an absolute http or https URI;
                    // anything else does nothing, and the notification is not attended.
                    if (!obj.Mensagem.IsNullOrEmpty() &&
                        Uri.TryCreate(obj.Mensagem.Trim(), UriKind.Absolute, out var endereco) &&
                        (endereco.Scheme == Uri.UriSchemeHttp || endereco.Scheme == Uri.UriSchemeHttps))
                    {
                        System.Diagnostics.Process.Start("explorer.exe", endereco.AbsoluteUri);
                    }

                    return;
                default:
                    if (DialogoFactory.MostrarDialogoSimNao("Remover a notificação?") == MessageBoxResult.Yes)
                    {
                        _mensagemClientActorSystem.Atender(obj);
                    }
                    break;
            }

            // Navigation happens whether or not the user agreed to remove it, and passes
            // Identificador as a parameter; the result callback does nothing.
            Navegar(obj.NavegarView, result =>
            {
            }, new NavigationParameters
            {
                { "Identificador", obj.Identificador }
            });
        }

        private bool PodeGerarRelatorio(NotificacaoMensagem arg)
        {
            return arg.IsNotNull() && arg.GerarRelatorio;
        }

        /// <summary>
        /// The removal question comes first, and the report preview for NovoPedido runs whatever
        /// the answer.
        /// </summary>
        private void GerarRelatorio(NotificacaoMensagem obj)
        {
            if (DialogoFactory.MostrarDialogoSimNao("Remover a notificação?") == MessageBoxResult.Yes)
            {
                _mensagemClientActorSystem.Atender(obj);
            }

            if (obj.TipoMensagemNotificacao == TipoMensagemNotificacao.NovoPedido)
            {
                // The report uses the logged company and the notification's DataHora, both as the
                // data filter and, formatted, as the subtitle.
                var relatorio = RelatorioConsultaProdutoIMendes.Criar()
                    .ComEmpresa(DadosSistema.EmpresaLogada)
                    .ComTitulo("Produtos alterados no dia")
                    .ComSubTitulo(HelperDate.FormatarData(obj.DataHora, FormatoData.DataHoraSegundosComDia))
                    .ComData(obj.DataHora)
                    .Build();

                _impressaoRelatorioService.PreviewRelatorio(relatorio);
            }
        }

        /// <summary>
        /// After confirmation every held notification is attended, including ones not yet shown.
        /// The lists are then cleared here rather than waiting for NotificacaoAtendidaResponse
        /// events.
        /// </summary>
        private void ExcluirTodas()
        {
            const string pergunta = "Tem certeza que deseja remover todas as notificações?";

            if (DialogoFactory.MostrarDialogoSimNao(pergunta) != MessageBoxResult.Yes)
            {
                return;
            }

            foreach (var msg in _notificacoes)
            {
                _mensagemClientActorSystem.Atender(msg);
            }

            _notificacoes.Clear();
            // The target returns to one page so that later loads start from 100 again.
            _quantidadeExibida = TamanhoPagina;
            Lista.Limpar();
            RaisePropertyChanged(() => Resumo);
        }
    }
}
