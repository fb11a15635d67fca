/*
 * Drives the price-check screen. It holds three child view models (product, images and settings)
 * and switches which one is shown. A barcode from the serial reader goes into CodigoBarras, and
 * the change callback on that property asks ProdutoViewModel to search. Each search outcome event
 * moves the screen from images to the product view and starts a timer. When the timer elapses, the
 * barcode is cleared and the images view returns, unless settings are open. Configuration events
 * update the colour and the display time used by later searches.
 */
using System;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Other.ConsultaPreco.Infraestrutura;
using MelriRa.Other.ConsultaPreco.Infraestrutura.Events;
using MelriRa.Other.ConsultaPreco.Infraestrutura.Services;

namespace MelriRa.Other.ConsultaPreco.Modulo.Iniciais.ViewModels
{
    public class InicialViewModel : BindableBase
    {
        #region Atributos

        readonly ProdutoViewModel _produtoViewModel;
        private ConfiguracaoConsultaPreco _configuracaoConsultaPreco;
        /// <summary>
        /// A single timer is shared by every search as one countdown. It is created at the end of
        /// the constructor and restarted on each result.
        /// </summary>
        private Timer _timer;

        #endregion

        #region Construtor

        public InicialViewModel(IEventPublisher eventPublisher,
                                ProdutoViewModel produtoViewModel,
                                ImagensViewModel imagensViewModel,
                                ConfiguracoesViewModel configuracoesViewModel,
                                ConfiguracaoConsultaPreco configuracaoConsultaPreco,
                                ILeitorSerialService leitorSerialService)
        {
            _produtoViewModel = produtoViewModel;
            _configuracaoConsultaPreco = configuracaoConsultaPreco;
            leitorSerialService.Inicializar();

            // Readings are passed to the dispatcher of the thread that runs this constructor
            // before they are assigned. Setting CodigoBarras raises binding notifications and
            // starts a search.
            leitorSerialService.WhenDadoRecebido
                               .ObserveOn(new DispatcherSynchronizationContext())
                               .Subscribe(codigo => { CodigoBarras = codigo; });

            Cor = _configuracaoConsultaPreco.Cor;
            // A saved configuration replaces the stored copy, so later countdowns use its
            // TempoVisualizacaoProduto. It also sends the screen back to the images view.
            eventPublisher.GetEvent<ConfiguracaoConsultaPreco>(configuracao =>
            {
                _configuracaoConsultaPreco = configuracao;
                Cor = configuracao.Cor;
                Itens.Posicionar(x => x is ImagensViewModel);
            });

            // "Not connected", "not found" and "found" all count as a finished search. Each one
            // shows the product view, where ProdutoViewModel places its message or data, and
            // restarts the countdown.
            eventPublisher.GetEvent<ConsultaPrecoSemConexaoServidor>(response => { PesquisouProduto(); });

            eventPublisher.GetEvent<ProdutoNaoLocalizadoResponse>(response => { PesquisouProduto(); });

            eventPublisher.GetEvent<PesquisarProdutoResponse>(response =>
            {
                PesquisouProduto();
            });

            Itens = new Lista<BindableBase>();
            Itens.Adicionar(produtoViewModel, imagensViewModel, configuracoesViewModel);
            // The images view is the idle screen and is shown first.
            Itens.Posicionar(x => x is ImagensViewModel);

            FecharCommand = new DelegateCommand(Fechar);
            ConfiguracoesCommand = new DelegateCommand(PosicionarConfiguracoes);

            SetarIntervalo();
        }

        #endregion

        #region Metodos Publicos

        private void SetarIntervalo()
        {
            _timer = new Timer();
            _timer.Elapsed += TimerOnElapsed;
        }

        private void PesquisouProduto()
        {
            // Stopping before starting makes each new result restart the full countdown instead of
            // keeping whatever time was left from an earlier one.
            if (_timer.Enabled)
            {
                _timer.Stop();
            }

            PosicionarProduto();

            // The setting is in seconds and Timer.Interval is in milliseconds, so 5 becomes 5000.
            // The setting must be above zero, because Timer rejects an interval of zero or less.
            _timer.Interval = _configuracaoConsultaPreco.TempoVisualizacaoProduto * 1000;
            _timer.Start();
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping here makes the timer fire once per search, even though AutoReset keeps its
            // default.
            _timer.Stop();
            // Clearing the barcode lets the same code, when scanned again, count as a change and
            // start a new search. The empty value itself is ignored by OnCodigoBarrasChanged.
            CodigoBarras = string.Empty;

            // While settings are open, the screen is left as it is so editing is not interrupted.
            if (Itens.ItemSelecionado is ConfiguracoesViewModel)
            {
                return;
            }

            Itens.Posicionar(x => x is ImagensViewModel);
        }

        private void PosicionarProduto()
        {
            // Only the idle images view is swapped out, so a result that arrives while settings
            // are open does not leave them.
            if (Itens.ItemSelecionado is ImagensViewModel)
            {
                Itens.Posicionar(x => x is ProdutoViewModel);
            }
        }

        private void PosicionarConfiguracoes()
        {
            Itens.Posicionar(x => x is ConfiguracoesViewModel);
        }

        private void Fechar()
        {
            Application.Current.Shutdown();
        }

        #endregion

        #region Propriedades
        public string CodigoBarras
        {
            get { return GetProperty(() => CodigoBarras); }
            // DevExpress SetProperty runs the callback only when the value actually changes.
            set { SetProperty(() => CodigoBarras, value, OnCodigoBarrasChanged); }
        }

        private void OnCodigoBarrasChanged()
        {
            // Blank values, such as the clear done by the timer, start no search.
            if (!string.IsNullOrWhiteSpace(CodigoBarras))
            {
                _produtoViewModel.Pesquisar(CodigoBarras);
            }
        }

        public Lista<BindableBase> Itens { get; set; }

        public string Cor
        {
            get { return GetProperty(() => Cor); }
            set { SetProperty(() => Cor, value); }
        }

        public ICommand FecharCommand { get; set; }
        public ICommand ConfiguracoesCommand { get; set; }
        #endregion
    }
}
