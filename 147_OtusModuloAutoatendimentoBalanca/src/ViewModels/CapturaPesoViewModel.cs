/*
 * Runs a self-service weighing screen. A BackgroundWorker loop reads the scale, sleeping 100 ms
 * before each read, and passes each changed reading above a small threshold to Processar(decimal).
 * That method picks the item to charge, applies the tare rules, then calls the overridable
 * Processar() and Finalizar(). When several weighable items exist and no main item is configured,
 * the worker thread blocks until the customer picks one through SelecionarCommand, which clears
 * the wait flag on the UI side. Manual items, entered directly or through the quantity modal, run
 * the same Processar/Finalizar pair on a task. Both paths share _processando, so the scale loop
 * skips readings while either one is busy.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.AutoatendimentoBalancas;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.DadosSistema;

namespace Otus.Modulo.AutoatendimentoBalancas.ViewModels
{
    /// <summary>
    /// Bindable state for the weighing screen; derived classes supply the actual posting of an item
    /// by overriding Processar().
    /// </summary>
    public class CapturaPesoViewModel : UpdateViewBindableBase, IDisposable
    {
        private readonly IBalancaService _balancaService;
        private BackgroundWorker _bwBalanca;
        /// <summary>
        /// True while a weighing or manual entry is running; the scale loop skips reads and manual
        /// entries are refused until it clears.
        /// </summary>
        private bool _processando;
        /// <summary>
        /// Set on the UI thread and spun on by the worker thread in AguardarItemCapturaPeso, hence
        /// volatile.
        /// </summary>
        private volatile bool _aguardandoItemCapturaPeso;
        /// <summary>
        /// Result of AplicarRegrasTara; when true the weighing ends without Processar() or
        /// Finalizar().
        /// </summary>
        private volatile bool _pesagemDescartada;
        /// <summary>
        /// Gross reading kept so tare can be applied later, once the customer has chosen the item.
        /// </summary>
        private decimal _quantidadeLida;
        private readonly Func<bool> _ativouIgnorarProdutoSubstituto;
        private ItemCapturaPeso _itemPrincipal;
        /// <summary>
        /// Overrides _itemPrincipal through ItemAtivo; Processar(decimal) clears it right after
        /// use, so a choice applies to one weighing only.
        /// </summary>
        private ItemCapturaPeso _itemEscolhidoPeloCliente;
        private bool _temItemPrincipal;
        private ItemLancamentoManual _itemModal;
        /// <summary>
        /// Quantity for manual entries; Finalizar resets it to 1.
        /// </summary>
        protected decimal QuantidadeItemManual { get; private set; } = 1;

        /// <summary>
        /// Order matters: Lista must be filled before ConfigurarItemPrincipal searches it and
        /// before prices are computed, and the scale loop starts only after that.
        /// </summary>
        public CapturaPesoViewModel(IBalancaService balancaService, AutoatendimentoBalancaDto autoatendimentoBalanca, Func<bool> ativouIgnorarProdutoSubstituto)
        {
            _balancaService = balancaService;
            _ativouIgnorarProdutoSubstituto = ativouIgnorarProdutoSubstituto;
            SelecionarCommand = new DelegateCommand<ItemCapturaPeso>(SelecionouItemCapturaPeso);
            IncrementarQuantidadeCommand = new DelegateCommand(IncrementarQuantidade);
            DecrementarQuantidadeCommand = new DelegateCommand(DecrementarQuantidade);
            ConfirmarQuantidadeCommand = new DelegateCommand(ConfirmarQuantidade);
            CancelarQuantidadeCommand = new DelegateCommand(CancelarQuantidade);
            ListaVisivel = Visibility.Collapsed;
            ModalQuantidadeVisivel = Visibility.Collapsed;
            Lista = new Lista<ItemCapturaPeso>();
            // Only items whose product is marked weighable enter the list, so an empty list means
            // readings are ignored.
            Lista.Adicionar(autoatendimentoBalanca.Itens.Where(x => x.Produto.ProdutoServico.Produto.Pesavel).Select(x => new ItemCapturaPeso(x)));
            ConfigurarEscalaInterface();
            ConfigurarItemPrincipal();
            AtualizarPrecoItemSelecionado();
            InicializarBalanca();
            CarregarImagemFundo();
        }

        /// <summary>
        /// If initialization throws, no worker is started, so the screen never reacts to the scale
        /// and only shows the message.
        /// </summary>
        private void InicializarBalanca()
        {
            try
            {
                _balancaService.Inicializar(true);
                _balancaService.ObterTimeOut();

                _bwBalanca = new BackgroundWorker {WorkerSupportsCancellation = true};
                _bwBalanca.DoWork += BwBalancaOnDoWork;
                _bwBalanca.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MensagemOrientacao = "Sem comunicação com a balança,\nverifique as configurações.";
                MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Worker loop; pesoAnterior ensures a reading is processed once per placement rather than
        /// on every poll.
        /// </summary>
        private async void BwBalancaOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            decimal pesoAnterior = 0;
            while (!_bwBalanca.CancellationPending && !Dispatcher.CurrentDispatcher.HasShutdownStarted && !Dispatcher.CurrentDispatcher.HasShutdownFinished)
            {
                Thread.Sleep(100);
                try
                {
                    // While an item is being processed, including Finalizar's 3 s pause, no
                    // reading is taken.
                    if (_processando) continue;
                    MensagemOrientacao = DadosSistema.ConfiguracaoDto?.AutoatendimentoRestaurante?.TextoTelaInicialAutoatendimento?.Valor.ToStringEmptyWhenNull();
                    var peso = (await _balancaService.LerPeso()).Peso;
                    // Readings from 0 to 0.010 count as an empty scale and reset pesoAnterior, so
                    // placing the same weight again is processed again.
                    if (peso >= 0 && peso <= 0.010m)
                    {
                        pesoAnterior = 0;
                        continue;
                    }
                    if (peso < 0) throw new NaoFoiPossivelObterDadosBalancaException();
                    // Example: 0.350 read twice in a row is processed once; after a 0 reading,
                    // 0.350 is processed anew.
                    if (pesoAnterior == 0 || pesoAnterior != peso)
                    {
                        Processar(peso);
                        pesoAnterior = peso;
                    }
                }
                catch (NaoFoiPossivelObterDadosBalancaException ex)
                {
                    // A negative reading lands here; the error is shown and the loop keeps
                    // polling.
                    ThreadPrincipal.Executar(() => MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(ex));
                }
                catch (TimeoutException)
                {
                    // After a timeout, the next reading is treated as new even if it equals the
                    // last one.
                    pesoAnterior = 0;
                }
                catch (Exception)
                {
                    ThreadPrincipal.Executar(() => MensagemOrientacao = "Falha de comunicação com a balança.");
                    // Any other failure ends the loop for the life of this instance.
                    break;
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread for one stable reading.
        /// </summary>
        private void Processar(decimal quantidade)
        {
            // Without weighable items the reading is dropped and _processando is never set.
            if (Lista.Numero == 0)
            {
                return;
            }

            // Example: three items and no main item means waiting for the customer; one item means
            // Lista.ItemSelecionado is charged directly.
            var aguardarSelecao = Lista.Numero > 1 && !_temItemPrincipal;
            _processando = true;
            _quantidadeLida = quantidade;
            _pesagemDescartada = false;
            ThreadPrincipal.Executar(() =>
            {
                // Item must be set before Peso, because the Peso setter computes Total from Item's
                // price.
                Item = _temItemPrincipal ? ItemAtivo : Lista.ItemSelecionado;
                _itemEscolhidoPeloCliente = null;

                if (aguardarSelecao)
                {
                    // While waiting, the gross reading is shown; tare is applied only after
                    // selection.
                    Peso = quantidade;
                    MostrarListaItensCapturaPeso();
                    return;
                }
                _pesagemDescartada = AplicarRegrasTara();
            });

            // Blocks this worker thread until SelecionouItemCapturaPeso clears the flag; there is
            // no timeout.
            if (aguardarSelecao) AguardarItemCapturaPeso();

            // A discarded weighing skips Finalizar too, so the screen is not reset to its closing
            // message.
            if (!_pesagemDescartada)
            {
                Processar();
                Finalizar();
            }

            _processando = false;
        }

        /// <summary>
        /// Sets Peso from _quantidadeLida and Item's tare, and returns true when the weighing must
        /// be discarded.
        /// </summary>
        private bool AplicarRegrasTara()
        {
            var tara = Item.Dto.ProdutoEmpresa.Tara;
            var autoatendimento = DadosSistema.ConfiguracaoDto.AutoatendimentoRestaurante;

            // Checked first, so when both conditions hold, the gross weight is charged regardless
            // of tare.
            if (_ativouIgnorarProdutoSubstituto() && autoatendimento.NaoDescontarTaraProduto.Valor)
            {
                Peso = _quantidadeLida;
                return false;
            }

            // Example: tare 0.020 and reading 0.500 give Peso 0.480; a reading equal to the tare
            // falls through to the rules below.
            if (_quantidadeLida > tara)
            {
                Peso = _quantidadeLida - tara;
                return false;
            }

            // Example: tare 0.020 and reading 0.015 give Peso 0 and a discard when this option is
            // on, otherwise Peso 0.015 gross.
            if (autoatendimento.NaoImprimirCasoPesoMenorTara.Valor)
            {
                Peso = 0;
                return true;
            }

            Peso = _quantidadeLida;
            return false;
        }

        /// <summary>
        /// Called on the UI thread; the wait flag is raised last.
        /// </summary>
        private void MostrarListaItensCapturaPeso()
        {
            ListaVisivel = Visibility.Visible;
            MensagemOrientacao = "SELECIONE O PRODUTO";
            _aguardandoItemCapturaPeso = true;
        }

        /// <summary>
        /// Polls every 100 ms; returns only when a selection arrives.
        /// </summary>
        private void AguardarItemCapturaPeso()
        {
            while (_aguardandoItemCapturaPeso) Thread.Sleep(100);
        }

        /// <summary>
        /// Resets the display and reselects the active item, then holds the calling thread for 3 s
        /// so the message stays up while _processando is still true.
        /// </summary>
        private void Finalizar()
        {
            ThreadPrincipal.Executar(() =>
            {
                Peso = 0;
                Item = null;
                QuantidadeItemManual = 1;
                PosicionarNoItemAtivo();
                MensagemOrientacao = "BOM APETITE!";
            });
            Thread.Sleep(3000);
        }

        /// <summary>
        /// Has two roles: completing a pending weighing, or choosing the item for the next one when
        /// a main item exists.
        /// </summary>
        private void SelecionouItemCapturaPeso(ItemCapturaPeso itemCapturaPeso)
        {
            ThreadPrincipal.Executar(() =>
            {
                // The stored reading is tared against the chosen item; the flag is cleared last so
                // the worker resumes only after _pesagemDescartada is set.
                if (_aguardandoItemCapturaPeso)
                {
                    Item = itemCapturaPeso;
                    _pesagemDescartada = AplicarRegrasTara();
                    ListaVisivel = Visibility.Collapsed;
                    _aguardandoItemCapturaPeso = false;
                    return;
                }
                // Without a main item and with no weighing pending, a selection changes nothing
                // here.
                if (_temItemPrincipal)
                {
                    _itemEscolhidoPeloCliente = itemCapturaPeso;
                    PosicionarNoItemAtivo();
                }
            });
        }

        /// <summary>
        /// Main-item mode is enabled only when the configured reference matches the Dto.Id of an
        /// item in the list.
        /// </summary>
        private void ConfigurarItemPrincipal()
        {
            var configuracao = DadosSistema.ObterConfiguracaoClient().ObterConfiguracao();
            var referencia = configuracao.ConfiguracaoAutoatendimento?.ProdutoPrincipalReferencia;
            if (HelperString.IsNullOrEmpty(referencia)) return;
            _itemPrincipal = Lista.Itens.FirstOrDefault(x => referencia.Equals(x.Dto.Id));
            if (HelperObject.IsNull(_itemPrincipal)) return;
            _temItemPrincipal = true;
            ListaVisivel = Visibility.Visible;
            PosicionarNoItemAtivo();
            // Positions the list a second time through DormirAsync with a delay of 100.
            DormirAsync(100, o => PosicionarNoItemAtivo());
        }

        private ItemCapturaPeso ItemAtivo => _itemEscolhidoPeloCliente ?? _itemPrincipal;

        private void PosicionarNoItemAtivo()
        {
            if (!_temItemPrincipal) return;
            Lista.ItemSelecionado = ItemAtivo;
            AtualizarPrecoItemSelecionado();
        }

        /// <summary>
        /// Without a main item, a price is shown only when there is exactly one item; with three
        /// items PrecoItem is 0 and MostrarPrecoItem is false.
        /// </summary>
        private void AtualizarPrecoItemSelecionado()
        {
            if (!_temItemPrincipal)
            {
                PrecoItem = Lista.Itens.Count == 1 ? Lista?.Itens?.FirstOrDefault()?.Preco ?? 0 : 0;
                return;
            }
            PrecoItem = ItemAtivo?.Preco ?? 0;
        }

        private void ConfigurarEscalaInterface()
        {
            // With the enlarged interface every size is multiplied by 1.3, e.g. LarguraItem 240
            // becomes 312.
            var escala = DadosSistema.ConfiguracaoDto?.AutoatendimentoRestaurante?.InterfaceAmpliadaAutoatendimento?.Valor == true ? 1.3 : 1;
            LarguraItem = 240 * escala;
            AlturaItem = 120 * escala;
            AlturaIconeItem = 70 * escala;
            AlturaLinhaItem = 12 * escala;
            FonteItem = 14 * escala;
            FonteOrientacao = 48 * escala;
            FonteTecnica = 24 * escala;
            FontePreco = 40 * escala;
            FontePeso = 30 * escala;
        }

        /// <summary>
        /// The background is shown only when the path is set and the file exists; any failure
        /// leaves MostrarImagemTelaInicialBuffet false.
        /// </summary>
        private void CarregarImagemFundo()
        {
            var configuracao = DadosSistema.ObterConfiguracaoClient().ObterConfiguracao();
            try
            {
                MostrarImagemTelaInicialBuffet = false;
                if (HelperString.IsNullOrEmpty(configuracao.DiretorioImagemTelaInicialBuffet) || !System.IO.File.Exists(configuracao.DiretorioImagemTelaInicialBuffet))
                    return;
                var imagem = new BitmapImage();
                imagem.BeginInit();
                imagem.UriSource = new Uri(configuracao.DiretorioImagemTelaInicialBuffet, UriKind.Absolute);
                imagem.EndInit();
                Fundo = imagem;
                MostrarImagemTelaInicialBuffet = true;
            }
            catch (Exception)
            {
            }
        }

        public ImageSource Fundo
        {
            get => GetProperty(() => Fundo);
            set => SetProperty(() => Fundo, value);
        }

        /// <summary>
        /// Hook for derived classes, called off the UI thread; Item is set, with Peso for weighed
        /// items or QuantidadeItemManual for manual ones.
        /// </summary>
        protected virtual void Processar()
        {
        }

        /// <summary>
        /// Mirrors the guards in ProcessarItemManual so a command can disable itself.
        /// </summary>
        public bool PodeProcessarItemManual(ItemLancamentoManual itemLancamentoManual)
        {
            return itemLancamentoManual != null && !_processando && !ModalQuantidadeAberta;
        }

        public void ProcessarItemManual(ItemLancamentoManual itemLancamentoManual)
        {
            if (HelperObject.IsNull(itemLancamentoManual) || _processando || ModalQuantidadeAberta) return;
            // Without the quantity option, manual items are posted with quantity 1.
            if (!SolicitarQuantidade)
            {
                ExecutarItemManual(itemLancamentoManual, 1);
                return;
            }
            AbrirModalQuantidade(itemLancamentoManual);
        }

        private static bool SolicitarQuantidade => DadosSistema.ConfiguracaoDto?.AutoatendimentoRestaurante?.SolicitarQuantidadeItemUnidade?.Valor == true;

        /// <summary>
        /// Runs on the thread pool so Finalizar's 3 s sleep does not freeze the UI; Peso is not set
        /// on this path.
        /// </summary>
        private async void ExecutarItemManual(ItemLancamentoManual itemLancamentoManual, int quantidade)
        {
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    _processando = true;
                    Item = itemLancamentoManual;
                    QuantidadeItemManual = quantidade;
                    Processar();
                    Finalizar();
                }
                catch (Exception)
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        MensagemTecnica = "Não foi possível adicionar o produto. Por favor, tente novamente.";
                        // The error text is cleared again after a delay of 3000.
                        DormirAsync(3000, o => MensagemTecnica = string.Empty);
                    });
                }
                finally { _processando = false; }
            });
        }

        private void AbrirModalQuantidade(ItemLancamentoManual itemLancamentoManual)
        {
            _itemModal = itemLancamentoManual;
            DescricaoModal = itemLancamentoManual.Descricao;
            QuantidadeModal = 1;
            ModalQuantidadeVisivel = Visibility.Visible;
        }

        private void IncrementarQuantidade() => QuantidadeModal += 1;

        private void DecrementarQuantidade()
        {
            // The modal quantity never goes below 1.
            if (QuantidadeModal <= 1) return;
            QuantidadeModal -= 1;
        }

        private void ConfirmarQuantidade()
        {
            // Both values are read before FecharModalQuantidade, which clears _itemModal.
            var itemLancamentoManual = _itemModal;
            var quantidade = QuantidadeModal;
            FecharModalQuantidade();
            if (HelperObject.IsNull(itemLancamentoManual)) return;
            ExecutarItemManual(itemLancamentoManual, quantidade);
        }

        private void CancelarQuantidade() => FecharModalQuantidade();

        private void FecharModalQuantidade()
        {
            ModalQuantidadeVisivel = Visibility.Collapsed;
            _itemModal = null;
        }

        public Lista<ItemCapturaPeso> Lista { get; protected set; }

        public string MensagemOrientacao
        {
            get => GetProperty(() => MensagemOrientacao);
            set => SetProperty(() => MensagemOrientacao, value);
        }

        public string MensagemTecnica
        {
            get => GetProperty(() => MensagemTecnica);
            set => SetProperty(() => MensagemTecnica, value);
        }

        public decimal Peso
        {
            get => GetProperty(() => Peso);
            set
            {
                SetProperty(() => Peso, value);
                // Every assignment recomputes the visibility flag and Total, so Item must already
                // be assigned.
                MostrarPesoTotal = Peso > 0;
                CalcularTotal();
            }
        }
        private void CalcularTotal()
        {
            // A null Item gives a null product, so Total becomes 0.
            var total = Peso * Item?.Preco;
            Total = HelperDecimal.TruncarDuasCasasDecimais(total ?? 0);
        }

        public decimal Total
        {
            get => GetProperty(() => Total);
            set => SetProperty(() => Total, value);
        }

        public bool MostrarPesoTotal
        {
            get => GetProperty(() => MostrarPesoTotal);
            set => SetProperty(() => MostrarPesoTotal, value);
        }

        public bool MostrarPrecoItem => PrecoItem > 0;

        public decimal PrecoItem
        {
            get => GetProperty(() => PrecoItem);
            set => SetProperty(() => PrecoItem, value);
        }

        public bool MostrarImagemTelaInicialBuffet
        {
            get => GetProperty(() => MostrarImagemTelaInicialBuffet);
            set => SetProperty(() => MostrarImagemTelaInicialBuffet, value);
        }

        public Visibility ListaVisivel
        {
            get => GetProperty(() => ListaVisivel);
            set => SetProperty(() => ListaVisivel, value);
        }

        public Visibility ModalQuantidadeVisivel
        {
            get => GetProperty(() => ModalQuantidadeVisivel);
            set => SetProperty(() => ModalQuantidadeVisivel, value);
        }

        /// <summary>
        /// Derived from visibility rather than stored separately, so the modal's open state has a
        /// single source.
        /// </summary>
        public bool ModalQuantidadeAberta => ModalQuantidadeVisivel == Visibility.Visible;

        public string DescricaoModal
        {
            get => GetProperty(() => DescricaoModal);
            set => SetProperty(() => DescricaoModal, value);
        }

        public int QuantidadeModal
        {
            get => GetProperty(() => QuantidadeModal);
            set => SetProperty(() => QuantidadeModal, value);
        }

        public double LarguraItem
        {
            get => GetProperty(() => LarguraItem);
            set => SetProperty(() => LarguraItem, value);
        }

        public double AlturaItem
        {
            get => GetProperty(() => AlturaItem);
            set => SetProperty(() => AlturaItem, value);
        }

        public double AlturaIconeItem
        {
            get => GetProperty(() => AlturaIconeItem);
            set => SetProperty(() => AlturaIconeItem, value);
        }

        public double AlturaLinhaItem
        {
            get => GetProperty(() => AlturaLinhaItem);
            set => SetProperty(() => AlturaLinhaItem, value);
        }

        public double FonteItem
        {
            get => GetProperty(() => FonteItem);
            set => SetProperty(() => FonteItem, value);
        }

        public double FonteOrientacao
        {
            get => GetProperty(() => FonteOrientacao);
            set => SetProperty(() => FonteOrientacao, value);
        }

        public double FonteTecnica
        {
            get => GetProperty(() => FonteTecnica);
            set => SetProperty(() => FonteTecnica, value);
        }

        public double FontePreco
        {
            get => GetProperty(() => FontePreco);
            set => SetProperty(() => FontePreco, value);
        }

        public double FontePeso
        {
            get => GetProperty(() => FontePeso);
            set => SetProperty(() => FontePeso, value);
        }

        /// <summary>
        /// Holds either an ItemCapturaPeso from the scale or an ItemLancamentoManual from a manual
        /// entry.
        /// </summary>
        public ItemBase Item { get; protected set; }
        public ICommand SelecionarCommand { get; set; }
        public ICommand IncrementarQuantidadeCommand { get; set; }
        public ICommand DecrementarQuantidadeCommand { get; set; }
        public ICommand ConfirmarQuantidadeCommand { get; set; }
        public ICommand CancelarQuantidadeCommand { get; set; }

        /// <summary>
        /// CancelAsync only requests a stop; the loop sees it at its next check of
        /// CancellationPending.
        /// </summary>
        public void Dispose()
        {
            if (HelperObject.IsNotNull(_bwBalanca))
            {
                _bwBalanca.CancelAsync();
                _bwBalanca.DoWork -= BwBalancaOnDoWork;
                _bwBalanca.Dispose();
            }
            Lista.Dispose();
        }
    }
}
