/*
 * Left-hand panel of the service-order screen: it keeps a paged list of order items plus status
 * and situation filters, and sends the selected order to the right-hand panel. Atualizar builds a
 * search from the current text, filters and page, calls the remote service, and appends the
 * results on the main thread. Pesquisar restarts from page one, and ScrollChanged fetches the next
 * page when the list is scrolled to the bottom. AdicionarOs and AtualizarOs keep the list in step
 * with orders created or edited elsewhere. FecharMethod ends the selection subscription and sets
 * FechouModulo so that late service replies are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.XLog;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.OrdensServico.ViewModels.Paineis
{
    public class PainelEsquerdoOrdemServico : UpdateViewBindableBase, IPainel
    {
        private readonly IWService _service;
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly IDisposable _ordemServicoDisposable;
        public Lista<OrdemServicoItemViewModel> OrdensServico { get; set; } = new Lista<OrdemServicoItemViewModel>();
        /// <summary>
        /// One-based page number sent to the service; Pesquisar resets it to 1 and ScrollChanged
        /// increments it.
        /// </summary>
        public short Pagina { get; protected set; } = 1;

        public PainelEsquerdoOrdemServico(IWService service, Seletor<IPainel> seletorDireito)
        {
            _service = service;
            _seletorDireito = seletorDireito;

            // Every change of selected item fills the right panel with that item's
            // MovimentacaoDto; the subscription is kept so FecharMethod can dispose it.
            _ordemServicoDisposable = OrdensServico.WhenAlterouItemSelecionado.Subscribe(x => seletorDireito.Get<PainelDireitoOrdemServico>().Preencher(x.MovimentacaoDto));

            Status = new Lista<TipoStatusDocumentoAuxiliarOrdemServico>();
            Status.Adicionar(CarregadorStatusDavOs.ObterOpcoesAtivas(service));
            Status.Adicionar(StatusDocumentosAuxiliaresOrdensServicos.Todos);
            Status.PosicionarNoUltimo();

            OpcoesSituacao = new Lista<SituacaoMovimentacao>();
            OpcoesSituacao.Adicionar(Situacoes);
            // Preselects the situation whose Codigo is 19.
            OpcoesSituacao.Posicionar(x => x.Codigo.Equals(19));

            PesquisarCommand = new AsyncCommand(Pesquisar, () => true);
            ScrollChangedCommand = new DelegateCommand<object>(ScrollChanged);
        }

        public async Task Pesquisar()
        {
            try
            {
                // Resetting the page and clearing the list first makes Atualizar's appended
                // results replace the old ones instead of extending them.
                Pagina = 1;
                OrdensServico.Limpar();
                await Atualizar();
            }
            finally
            {
                // Runs even if Atualizar throws; flipping FocoNaBusca instead of setting it true
                // makes the value differ on every call, so bound views see a change each time.
                TextoPesquisa = string.Empty;
                FocoNaBusca = !FocoNaBusca;
            }
        }

        public bool FocoNaBusca
        {
            get { return GetProperty(() => FocoNaBusca); }
            set { SetProperty(() => FocoNaBusca, value); }
        }

        public string TextoPesquisa
        {
            get { return GetProperty(() => TextoPesquisa); }
            set { SetProperty(() => TextoPesquisa, value); }
        }

        public string TituloPesquisa => DadosSistema.IsPet ? "[Ctrl+F] Número, nome do pet ou campo destaque" : "[Ctrl+F] Número, placa/serial ou campo destaque";

        public Lista<TipoStatusDocumentoAuxiliarOrdemServico> Status
        {
            get { return GetProperty(() => Status); }
            set { SetProperty(() => Status, value); }
        }

        public Lista<SituacaoMovimentacao> OpcoesSituacao
        {
            get { return GetProperty(() => OpcoesSituacao); }
            set { SetProperty(() => OpcoesSituacao, value); }
        }

        /// <summary>
        /// Builds a fresh list on every read; the constructor copies it once into OpcoesSituacao.
        /// </summary>
        public IReadOnlyCollection<SituacaoMovimentacao> Situacoes
        {
            get
            {
                return new List<SituacaoMovimentacao>()
                {
                    new Aguardando(),
                    new Aprovado(),
                    new Atrasado(),
                    new Autorizado(),
                    new Cancelado(),
                    new Concluido(),
                    new Contingencia(),
                    new Denegado(),
                    new Entregue(),
                    new Inutilizado(),
                    new Pendente(),
                    new Pronto(),
                    new Rejeitado(),
                    new Transmitido(),
                    new TransformadoEmDavDavOs(),
                    new Todos()
                };
            }
        }

        public async void ScrollChanged(object obj)
        {
            // Ignores anything that is not a scroll event, and scrolls that do not move downward.
            if (!(obj is ScrollChangedEventArgs e))
                return;

            if (e.VerticalChange <= 0)
                return;

            // Continues only when the bottom of the viewport is within one unit of the content
            // end, e.g. offset 952 + viewport 400 = 1352 against extent 1352.5 gives 0.5.
            if (Math.Abs((e.VerticalOffset + e.ViewportHeight) - e.ExtentHeight) > 1)
                return;

            // A partial last page means no more records: with 24 per page on page 2, holding 40
            // items stops here since 40 < 48, while 48 items goes on to fetch page 3.
            if (TotalRegistros < NumeroRegistrosPorPagina * Pagina)
                return;

            Pagina += 1;
            await Atualizar();
        }

        /// <summary>
        /// A configured value of 1 gives 24 records per page with larger 195x200 tiles; any other
        /// value gives 48 with 120x140 tiles.
        /// </summary>
        public short NumeroRegistrosPorPagina => (DadosSistema.ConfiguracaoDto.Saida.RegistrosPorPaginaOrdemServico.Valor == 1 ? (short)24 : (short)48);
        public int ItemWidth => NumeroRegistrosPorPagina == 24 ? 195 : 120;
        public int ItemHeight => NumeroRegistrosPorPagina == 24 ? 200 : 140;

        public long TotalRegistros => OrdensServico.Numero;

        public bool Habilitado
        {
            get { return GetProperty(() => Habilitado); }
            set { SetProperty(() => Habilitado, value); }
        }

        /// <summary>
        /// Enables this panel only while the right-hand selector currently shows a panel of type T.
        /// </summary>
        public void Habilitar<T>(Seletor<IPainel> seletorDireito)
        {
            Habilitado = seletorDireito.Painel.Is<T>();
        }

        public async void Load()
        {
            await Atualizar();
        }

        public bool FechouModulo
        {
            get { return GetProperty(() => FechouModulo); }
            set { SetProperty(() => FechouModulo, value); }
        }

        public async Task Atualizar()
        {
            // The loader stays visible until the awaited continuation below has returned, then the
            // finally block hides it.
            LoaderProcessoService.MostrarLoader("Processando...");

            try
            {
                var pesquisa = new PesquisaDto
                {
                    Informacao = new PesquisaMovimentacaoDto
                    {
                        Informacao = TextoPesquisa.ToStringEmptyWhenNull(),
                        StatusDavOs = new CodigoDescricaoDto
                        {
                            Codigo = Status.ItemSelecionado.Codigo,
                            Descricao = Status.ItemSelecionado.Descricao
                        },
                        Situacao = new CodigoDescricaoDto
                        {
                            Codigo = ((CodigoDescricao)OpcoesSituacao.ItemSelecionado).Codigo,
                            Descricao = ((CodigoDescricao)OpcoesSituacao.ItemSelecionado).Descricao
                        }
                    },
                    Pagina = Pagina,
                    Tamanho = NumeroRegistrosPorPagina
                };

                // A faulted service call is shown to the user and swallowed inside the
                // continuation, so awaiting it does not throw; the catch below sees errors raised
                // while building the request, logs them to the console and rethrows.
                await _service.Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<IEnumerable<MovimentacaoDto>>>(x => x.ObterOrdemServico(pesquisa)).ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        task.Exception.ShowLastException();
                        return;
                    }
                    
                    ThreadPrincipal.Executar(() =>
                    {
                        // Drops replies that arrive after FecharMethod has closed the module.
                        if (FechouModulo)
                            return;

                        // Clears the right panel with an empty placeholder before new results
                        // arrive.
                        _seletorDireito.Get<PainelDireitoOrdemServico>().Preencher(new MovimentacaoDtoNull());
                        // Appends without moving the selection, so a later page keeps the items
                        // already loaded; selection then moves to the first item.
                        OrdensServico.AdicionarSemPosicionar(task.Result.Select(x => new OrdemServicoItemViewModel(x)));
                        OrdensServico.PosicionarNoPrimeiro();
                    });
                });
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        public void AdicionarOs(MovimentacaoDto movimentacaoDto)
        {
            ThreadPrincipal.Executar(() =>
            {
                // A newly created order goes to the top of the list and is selected by its Numero.
                OrdensServico.Inserir(0, new OrdemServicoItemViewModel(movimentacaoDto));
                OrdensServico.Posicionar(x => x.Numero.Equals(movimentacaoDto.Numero));
            });
        }

        public void AtualizarOs(MovimentacaoDto movimentacaoDto)
        {
            ThreadPrincipal.Executar(() =>
            {
                // Swaps the item with the same Numero for a freshly built one and selects it.
                OrdensServico.Substituir(x => x.Numero.Equals(movimentacaoDto.Numero), new OrdemServicoItemViewModel(movimentacaoDto));
                OrdensServico.Posicionar(x => x.Numero.Equals(movimentacaoDto.Numero));
            });
        }

        public void UnLoad() { }

        public void FecharMethod()
        {
            // Stops selection updates to the right panel before the list itself is disposed; the
            // flag set afterwards blocks pending Atualizar results from touching the disposed
            // list.
            _ordemServicoDisposable.Dispose();
            ((ViewModelValidationBase)OrdensServico).Dispose();
            FechouModulo = true;
        }

        public bool PodeVoltar() => false;
        public ICommand PesquisarCommand { get; set; }
        public ICommand ScrollChangedCommand { get; set; }

        public void SetarFocoNaBusca()
        {
            FocoNaBusca = !FocoNaBusca;
        }
    }
}
