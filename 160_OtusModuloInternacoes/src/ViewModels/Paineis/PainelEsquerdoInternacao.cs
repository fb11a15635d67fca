/*
 * View model for the left-hand panel that lists admissions in pages of 50, with search,
 * load-on-scroll and a refresh every minute. Selecting an item fills PainelDireitoInternacao on
 * the right. Atualizar does the work for every load. It builds a PesquisaDto from TextoPesquisa
 * and Pagina and queries the service. On the main thread it then clears the list if asked, resets
 * the right panel, appends the results and restores the remembered selection. Other panels push
 * new or saved admissions back through AdicionarInternacao and AtualizarInternacao. FecharMethod
 * must be called to stop the timer and the selection subscription.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Collections;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
    public class PainelEsquerdoInternacao : UpdateViewBindableBase, IPainel
    {
        private readonly IWService _service;
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly IDisposable _internacaoDisposable;
        /// <summary>
        /// The item selected when Pesquisar last ran. It is only set there, so loads from scrolling
        /// reuse the last remembered item.
        /// </summary>
        private InternacaoItemViewModel _internacaoPosicionada;
        private readonly IDisposable _disposable;

        public Lista<InternacaoItemViewModel> Internacoes { get; set; } = new Lista<InternacaoItemViewModel>();

        public short Pagina { get; protected set; } = 1;

        public PainelEsquerdoInternacao(IWService service, Seletor<IPainel> seletorDireito)
        {
            _service = service;
            _seletorDireito = seletorDireito;
            _internacaoDisposable = Internacoes.WhenAlterouItemSelecionado.Subscribe(x =>
            {
                seletorDireito.Get<PainelDireitoInternacao>().Preencher(x.InternacaoDto);
            });
            PesquisarCommand = new AsyncCommand(Pesquisar, () => true, false);
            ScrollChangedCommand = new DelegateCommand<object>(ScrollChanged, true);

            // The interval fires on a background thread. Ticks are dropped while
            // MostrarObitosEAltas is on, and the rest are sent to the main thread to rerun
            // Pesquisar. Ticks keep coming until FecharMethod disposes _disposable.
            _disposable = System.Reactive.Linq.Observable.Interval(TimeSpan.FromMinutes(1))
                .Where(x => !MostrarObitosEAltas)
                .Subscribe(x => ThreadPrincipal.Executar(async () => await Pesquisar()));
        }

        /// <summary>
        /// Restarts at page 1, remembers the current selection, and reloads with the list cleared.
        /// Errors are swallowed here.
        /// </summary>
        public async Task Pesquisar()
        {
            try
            {
                Pagina = 1;
                _internacaoPosicionada = Internacoes?.ItemSelecionado;
                await Atualizar(true);
            }
            catch (Exception)
            {

            }
            finally
            {
                // The query has already been built before this runs, so clearing the text does not
                // affect it. Flipping FocoNaBusca changes its value on every call, so a binding
                // always sees a change.
                TextoPesquisa = string.Empty;
                FocoNaBusca = !FocoNaBusca;
            }
        }

        public bool FocoNaBusca
        {
            get => GetProperty(() => FocoNaBusca);
            set => SetProperty(() => FocoNaBusca, value);
        }

        #region PesquisarPets

        public string TextoPesquisa
        {
            get => GetProperty(() => TextoPesquisa);
            set => SetProperty(() => TextoPesquisa, value);
        }
        public string TituloPesquisa { get { return "[Ctrl+F] Pesquisar"; } }

        public string ToolTipPesquisa
        {
            get => "Aqui você pode pesquisar por:\nDados do proprietário, nome do pet ou box";
        }

        #endregion

        public async void ScrollChanged(object obj)
        {
            // Acts only on downward scrolling that reaches within one unit of the bottom. For
            // example, an offset of 950 plus a viewport of 50 against an extent of 1000 qualifies.
            if (obj is ScrollChangedEventArgs e && e.VerticalChange > 0)
            {
                if (Math.Abs(e.VerticalOffset + e.ViewportHeight - e.ExtentHeight) <= 1)
                {
                    // Loads another page only when every loaded page came back full. With 100 in
                    // Internacoes.Numero and Pagina 2, 100 >= 100 moves to page 3. With 73, 73 <
                    // 100 stops paging.
                    if (TotalRegistros >= NumeroRegistrosPorPagina * Pagina)
                    {
                        Pagina++;
                        await Atualizar(false);
                    }
                }
            }
        }

        public short NumeroRegistrosPorPagina => 50;

        public long TotalRegistros => Internacoes.Numero;

        public bool Habilitado 
        {
            get => GetProperty(() => Habilitado);
            set => SetProperty(() => Habilitado, value);
        }

        public void Habilitar<T>(Seletor<IPainel> seletorDireito)
        {
            // Enabled only while the right-hand selector's current panel is of type T.
            Habilitado = seletorDireito.Painel.Is<T>();
        }

        public async void Load()
        {
            await Atualizar(true);
        }

        public async Task Atualizar(bool limparInternacoes)
        {
            try
            {
                // The await below covers the continuation, so EsconderLoader in finally runs only
                // after the continuation returns or the call throws.
                LoaderProcessoService.MostrarLoader("Processando...");

                var pesquisa = new PesquisaDto
                {
                    Informacao = new TextoNumericoDto()
                    {
                        Texto = TextoPesquisa.ToStringEmptyWhenNull()
                    },
                    Pagina = Pagina,
                    Tamanho = NumeroRegistrosPorPagina
                };

                await _service.Canal<IInternacaoModuleService, Task<System.Collections.Generic.IEnumerable<InternacaoDto>>>(x => x.ObterInternacoesEmAndamento(pesquisa, MostrarObitosEAltas))
                    .ContinueWith(task =>
                    {
                        // On a failed query the exception is shown and the list is left as it was.
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }
                        ThreadPrincipal.Executar(() =>
                        {
                            if (limparInternacoes)
                            {
                                Internacoes?.Limpar();
                            }
                            // The right panel is reset to an empty admission before the new items
                            // arrive, so it shows nothing until a selection fills it again.
                            _seletorDireito.Get<PainelDireitoInternacao>().Preencher(new InternacaoDtoNull());
                            Internacoes.AdicionarSemPosicionar(task.Result.Select(x => new InternacaoItemViewModel(x, MostrarMapaExecucao)));
                            if (_internacaoPosicionada.IsNotNull())
                            {
                                // If the remembered item is not among the returned rows, it is
                                // appended so it can still be selected; then it is selected by Id.
                                if (Internacoes.Itens.FirstOrDefault(x => x.InternacaoDto.Id.Equals(_internacaoPosicionada.InternacaoDto.Id)).IsNull())
                                {
                                    Internacoes.Adicionar(_internacaoPosicionada);
                                }
                                Internacoes?.Posicionar(x => x.InternacaoDto.Id.Equals(_internacaoPosicionada.InternacaoDto.Id));
                            }
                            else
                            {
                                if (Internacoes?.PossuiItemSelecionado ?? false)
                                {
                                    Internacoes?.PosicionarNoPrimeiro();
                                }
                            }
                        });
                    });
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }

        }

        /// <summary>
        /// Passed to every item view model so an item can open the execution map. Fills
        /// PainelDireitoMapaExecucao first, then switches the right selector to it.
        /// </summary>
        public void MostrarMapaExecucao (InternacaoDto internacaoDto)
        {
            _seletorDireito.Get<PainelDireitoMapaExecucao>().Preencher(internacaoDto);
            _seletorDireito.Selecionar<PainelDireitoMapaExecucao>();
        }

        /// <summary>
        /// Runs on the main thread because callers may be on other threads. Puts the new admission
        /// at the top and selects it by Id.
        /// </summary>
        public void AdicionarInternacao(InternacaoDto internacaoDto)
        {
            ThreadPrincipal.Executar(() => {
                Internacoes.Inserir(0, new InternacaoItemViewModel(internacaoDto, MostrarMapaExecucao));
                Internacoes.Posicionar(x => x.InternacaoDto.Id.Equals(internacaoDto.Id));
            });
        }

        /// <summary>
        /// Replaces the item with the matching Id with a fresh view model, then selects it.
        /// </summary>
        public void AtualizarInternacao(InternacaoDto internacaoDto)
        {
            ThreadPrincipal.Executar(() => {
                Internacoes.Substituir(x => x.InternacaoDto.Id.Equals(internacaoDto.Id), new InternacaoItemViewModel(internacaoDto, MostrarMapaExecucao));
                Internacoes.Posicionar(x => x.InternacaoDto.Id.Equals(internacaoDto.Id));
            });
        }

        public bool MostrarObitosEAltas
        {
            get => GetProperty(() => MostrarObitosEAltas);
            // Each change reruns Pesquisar from page 1, because the flag is sent to the service
            // query. The flag also pauses the one-minute refresh.
            set => SetProperty(() => MostrarObitosEAltas, value, async () => await Pesquisar());
        }

        public void UnLoad()
        {
        }

        #region Properties

        /// <summary>
        /// Ends the selection subscription, stops the timer and disposes the list; the panel is not
        /// meant to be reused after this.
        /// </summary>
        public void FecharMethod()
        {
            _internacaoDisposable.Dispose();
            _disposable?.Dispose();
            Internacoes.Dispose();
        }

        public bool PodeVoltar()
        {
            // This panel never allows going back.
            return false;
        }

        public ICommand PesquisarCommand { get; set; }
        public ICommand ScrollChangedCommand { get; set; }

        public void SetarFocoNaBusca()
        {
            FocoNaBusca = !FocoNaBusca;
        }
        #endregion
    }
}
