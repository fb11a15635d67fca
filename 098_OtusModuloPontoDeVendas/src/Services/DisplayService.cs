/*
 * Drives a customer-facing display configured for the point of sale. At construction, a background
 * worker reads the client configuration and builds a display object for the configured brand and
 * model. It then opens the display's connection, retrying up to six times, and loads a default
 * image. DisplayInicializado is the shared flag that the public methods check first, so calls made
 * before setup finishes, or when no display is configured, return without doing anything. Most
 * public methods forward their arguments to the display object and discard any exception it
 * throws. If the worker finishes with an error, the user may be asked to retry, which starts the
 * whole setup again.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Display.Classes;
using MelriRa.Infrastructure.Crosscutting.Display.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Display.Classes.Elgin;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public class DisplayService : IDisplayService
    {
        private readonly IConfiguracaoClientService _configuracaoClientService;
        /// <summary>
        /// Built by InstanciarDisplay on the worker thread. It stays null when the configuration
        /// has no display or its brand is NENHUM.
        /// </summary>
        private IDisplayFactory _display;

        /// <summary>
        /// Set to true only inside InstanciarDisplay, after a brand other than NENHUM is found.
        /// Public methods use it as their guard instead of checking _display.
        /// </summary>
        public bool DisplayInicializado { get; set; }

        /// <summary>
        /// Used both as the name the image is stored under on the device and as the file read from
        /// the Images folder under the application base directory.
        /// </summary>
        public const string NomeImagem = "Pix4.jpg";

        private readonly BackgroundWorker _backgroundWorkerInicializacao = new BackgroundWorker();

        public DisplayService(IConfiguracaoClientService configuracaoClientService)
        {
            _configuracaoClientService = configuracaoClientService;
            // Setup runs asynchronously, so the constructor returns before the display is ready.
            Inicializar();
        }

        private void Inicializar()
        {
            // When _display is already set (a retry from BkwOnRunWorkerCompleted), the handlers
            // are removed before being added again, so each is subscribed only once.
            if (_display != null)
            {
                _backgroundWorkerInicializacao.DoWork -= BkwOnDoWork;
                _backgroundWorkerInicializacao.RunWorkerCompleted -= BkwOnRunWorkerCompleted;
            }
            _backgroundWorkerInicializacao.DoWork += BkwOnDoWork;
            _backgroundWorkerInicializacao.RunWorkerCompleted += BkwOnRunWorkerCompleted;

            // RunWorkerAsync throws when the worker is already running, so the start is skipped in
            // that case.
            if (!_backgroundWorkerInicializacao.IsBusy)
                _backgroundWorkerInicializacao.RunWorkerAsync();
        }



        /// <summary>
        /// Runs on a thread-pool thread. An exception thrown while reading the configuration or
        /// building the display reaches BkwOnRunWorkerCompleted through its Error property.
        /// </summary>
        private void BkwOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            InstanciarDisplay();

            if (HelperObject.IsNotNull(_display))
            {
                Iniciar();
            }
        }
        private  void InstanciarDisplay()
        {
            var configuracaoClient = _configuracaoClientService.ObterConfiguracao();
            if (configuracaoClient.Display == null)
                return;

            // Brand and model are stored as enum descriptions in the configuration and converted
            // back to enum values below. The description of NENHUM means no display.
            if (configuracaoClient.Display.Marca ==
                HelperEnum.RetornarDescricao(MarcaDisplay.NENHUM))
            {
                  return;
            }

            _display =
                RetornarDisplayPelaMarcaEModelo(
                    HelperEnum.RetornarValorPelaDescription<MarcaDisplay>(
                        configuracaoClient.Display.Marca),
                    HelperEnum.RetornarValorPelaDescription<ModeloDisplay>(
                        configuracaoClient.Display.Modelo));


            DisplayInicializado = true;

        }

        /// <summary>
        /// Only ELGIN yields a display object, created for the given model; any other brand returns
        /// null. The port is read again from the configuration and assigned to the new object.
        /// </summary>
        private IDisplayFactory RetornarDisplayPelaMarcaEModelo(MarcaDisplay marca, ModeloDisplay modelo)
        {
            IDisplayFactory display = null;

            if (marca == MarcaDisplay.ELGIN)
                display = new DisplayFactory<Elgin>(modelo);

            if (display == null)
                return null;


            display.Porta = _configuracaoClientService.ObterConfiguracao().Display.Porta;

            return display;

        }

        /// <summary>
        /// First closes any earlier connection and ignores failures, then opens the connection
        /// through ThreadPrincipal.Executar.
        /// </summary>
        private void Iniciar()
        {
            try
            {
                // Leaves before any connection attempt when no display brand is configured.
                if (!DisplayInicializado)
                    return;
                _display.DesconectarDisplay();
            }
            catch (Exception)
            {

            }

            ThreadPrincipal.Executar(() =>
            {
                int tentativas = 0;

                // Allows up to six failed openings. Each failure increments tentativas and
                // continues, while a success breaks out. After six failures tentativas is 6, and 6
                // <= 5 ends the loop.
                while (tentativas <= 5)
                {
                    try
                    {
                        _display.AbreConexaoDisplay();
                    }
                    catch (Exception)
                    {
                        try
                        {
                            // Incremented before the port handling below, so the attempt counts
                            // even if that code throws. Its errors are ignored.
                            tentativas++;

                            var port = new SerialPort(_display.Porta) { BaudRate = 9600, Parity = Parity.None, StopBits = StopBits.One, DataBits = 8, ReadTimeout = 2000, Handshake = Handshake.None};

                            port.Dispose();
                            port.Close();
                            Thread.Sleep(500);
                            port.Open();
                            Thread.Sleep(500);
                        }
                        catch (Exception)
                        {
                        }
                        continue;
                    }

                    break;
                }

                // tentativas reaches 6 only when every attempt failed; the display is then
                // restarted. The default image is loaded in both cases.
                if (tentativas == 6)
                    _display.ReinicializaDisplay();

                CarregarImagemPadrao();
            });
        }

        /// <summary>
        /// Sends Images/Pix4.jpg from the base directory as a 320 by 480 image and shows it. Any
        /// failure waits 500 ms and tries again; after six failures it gives up without reporting.
        /// </summary>
        public void CarregarImagemPadrao()
        {
            if (!DisplayInicializado)
                return;

            int tentativas = 0;

            while (tentativas <= 5)
            {
                try
                {
                    var caminhoArquivo =
                   Path.Combine(
                       AppDomain.CurrentDomain.BaseDirectory,
                       "Images", NomeImagem);

                    _display.CarregaImagemDisplay(NomeImagem, caminhoArquivo, 320, 480);
                    ApresentarImagemPadrao();
                }
                catch (Exception)
                {
                    try
                    {
                        tentativas++;
                        Thread.Sleep(500);
                    }
                    catch (Exception)
                    {
                    }
                    continue;
                }

                break;
            }
        }

        /// <summary>
        /// Shows the image stored under NomeImagem at 0,0 with mode 0. Unlike the other wrappers,
        /// it lets display exceptions propagate, which CarregarImagemPadrao relies on to retry.
        /// </summary>
        public void ApresentarImagemPadrao()
        {
            if (!DisplayInicializado)
                return;

            _display.ApresentaImagemDisplay(NomeImagem, 0, 0, 0);
        }

        private void BkwOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            // The loader is hidden first, whether the work succeeded or failed.
            LoaderProcessoService.EsconderLoader();

            var error = runWorkerCompletedEventArgs.Error;
            if (error != null)
            {
                // These two exceptions are shown on their own first, then still reach the retry
                // prompt below.
                if (error is EcfGrandeTotalInvalidoException || error is EcfNumeroFabricacaoInvalidoException)
                    HelperException.ShowLastException(error, "", false, false);

                // For any error other than SemConfiguracaoEcfException, the error is shown with a
                // retry question. When ShowLastException returns true, setup starts again and the
                // handlers stay subscribed.
                if (!(error is SemConfiguracaoEcfException) &&
                    HelperException.ShowLastException(error, "Deseja tentar novamente?", true, false))
                {
                    Inicializar();
                    return;
                }
            }
            else
            {
                // After a successful run, the handlers are removed so a later RunWorkerAsync would
                // not repeat this setup.
                _backgroundWorkerInicializacao.DoWork -= BkwOnDoWork;
                _backgroundWorkerInicializacao.RunWorkerCompleted -= BkwOnRunWorkerCompleted;
            }
        }

        /// <summary>
        /// Same pattern as the wrappers below: do nothing before setup, forward the call to the
        /// display, and ignore any exception it throws.
        /// </summary>
        public void InicializaDisplay()
        {
            if (!DisplayInicializado)
                return;

            try
            {
                _display.InicializaDisplay();
            }
            catch (Exception)
            {
            }
        }

        public void ReinicializaDisplay()
        {
            if (!DisplayInicializado)
                return;

            try
            {
                _display.ReinicializaDisplay();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Forwards the QR code text with its size and position; any failure is silently ignored.
        /// </summary>
        public void ApresentaQrCode(string qrCode, int tamanho, int posHorizoltal, int posVertical)
        {
            if (!DisplayInicializado)
                return;

            try
            {
                _display.ApresentaQrCode(qrCode, tamanho, posHorizoltal, posVertical);
            }
            catch (Exception)
            {
            }
        }

        public void ApresentaListaCompras(string descricao, string valor)
        {
            if (!DisplayInicializado)
                return;

            try
            {
                _display.ApresentaListaCompras(descricao, valor);
            }
            catch (Exception)
            {
            }
        }

        public void CarregaImagemDisplay(string nomeArquivo, string caminhoArquivo, int largura, int altura)
        {
            if (!DisplayInicializado)
                return;

            try
            {
                _display.CarregaImagemDisplay(nomeArquivo, caminhoArquivo, largura, altura);
            }
            catch (Exception)
            {
            }

        }

        public void ApresentaImagemDisplay(string nomeArquivo, int x, int y, int tipoApresentacao)
        {
            if (!DisplayInicializado)
                return;

            try
            {
                _display.ApresentaImagemDisplay(nomeArquivo, x, y, tipoApresentacao);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The colour is passed through unchanged as a hexadecimal string.
        /// </summary>
        public void ApresentaTextoColorido(string texto, int fonte, int tamanho, int posicaoHorizontal, int posicaoVertical,
            string hexaCor)
        {
            if (!DisplayInicializado)
                return;

            try
            {
                _display.ApresentaTextoColorido(texto, fonte, tamanho, posicaoHorizontal, posicaoVertical, hexaCor);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Forwards the three totals as already formatted strings; AdicionaFormaPagamento can add
        /// payment lines after this.
        /// </summary>
        public void InicializaLayoutPagamento(string subTotal, string desconto, string totalPagar)
        {
            if (!DisplayInicializado)
                return;

            try
            {
                _display.InicializaLayoutPagamento(subTotal, desconto, totalPagar);
            }
            catch (Exception)
            {
            }
        }

        public void AdicionaFormaPagamento(int tipoPagamento, string valor)
        {
            if (!DisplayInicializado)
                return;

            try
            {
                _display.AdicionaFormaPagamento(tipoPagamento, valor);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns 0 when no display is set up. Exceptions from the display are not caught here.
        /// </summary>
        public int ObtemVersaoFirmware()
        {
            return DisplayInicializado ? _display.ObtemVersaoFirmware() : 0;
        }

        public bool ObtemConexao()
        {
            // Returns false when no display is set up; && skips the device call in that case.
            // Display exceptions propagate.
            return DisplayInicializado && _display.ObtemConexao();
        }

    }
}
