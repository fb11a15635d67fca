/*
 * Drives the left panel of the point-of-sale screen: it shows either the image of the product just
 * selected on the fiscal document or, when none is set, a list of store images that rotates on a
 * timer. Product images arrive through SelecionouItemDocumentoFiscalProdutoEvent and are cleared
 * by LimparImagemEvent or Load. SetarModoFuncionamento first fills Imagens with the mode's default
 * image file, then tries to replace it with up to three compressed images from the server
 * configuration, which are reloaded whenever CarregouConfiguracaoServidorEvent fires. The rotation
 * is one Rx interval subscription held in _disposable, replaced on each reload and stopped by
 * UnLoad.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Events;
using static Otus.Infraestrutura.Models.DadosSistema;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelEsquerdoComercio : BindableBase, IPainelEsquerdo
    {
        /// <summary>
        /// Current rotation timer subscription, or null when no rotation runs; AlternarImagens
        /// disposes the previous one first, so at most one timer is active.
        /// </summary>
        private IDisposable _disposable;

        public PainelEsquerdoComercio(IEventPublisher eventPublisher)
        {
            eventPublisher.GetEvent<SelecionouItemDocumentoFiscalProdutoEvent>().Subscribe(ProcessarImagemProduto);
            eventPublisher.GetEvent<LimparImagemEvent>().Subscribe(a => LimparImagemProduto());
            MenuRibbon = new List<ItemMenuAtalho>();
            // Server configuration can arrive after the mode was set, so the rotating images are
            // rebuilt on this event too, through ThreadPrincipal.Executar like
            // SetarModoFuncionamento.
            eventPublisher.GetEvent<CarregouConfiguracaoServidorEvent>()
                .Subscribe(a => ThreadPrincipal.Executar(CarregarImagensRotativasPontoDeVenda));
        }

        private void ProcessarImagemProduto(SelecionouItemDocumentoFiscalProdutoEvent @event)
        {
            try
            {
                // The configuration switch is checked first; with it off, product images are
                // ignored and the current one stays.
                if (!ConfiguracaoDto.Saida.ExibirImagemProduto.Valor)
                    return;

                // A missing event or image payload leaves the previous ImagemProduto unchanged
                // rather than clearing it.
                if (HelperObject.IsNull(@event) || HelperObject.IsNull(@event.ImagemProdutoServico)) return;

                var bitmapSource =
                    HelperImage.ToBitmapSource(
                        HelperImage.Decompress(@event.ImagemProdutoServico));

                ImagemProduto = bitmapSource;
            }
            catch (Exception ex)
            {
                // Decompression or conversion failures are only logged, at info level, and
                // ImagemProduto keeps its old value.
                LoggerFactory.CreateLog().LogInfo("Erro ao criar o bitmap source do produto.", ex);
            }
        }

        /// <summary>
        /// Each read builds a new empty list; this panel exposes no shortcuts.
        /// </summary>
        public IReadOnlyCollection<string> Atalhos
        {
            get
            {
                return new List<string>();
            }
        }

        #region MenuRibbon

        public IEnumerable<ItemMenuAtalho> MenuRibbon { get; }

        #endregion

        public void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento)
        {
            ThreadPrincipal.Executar(() =>
            {
                CarregarImagemPadraoPontoDeVenda(modoFuncionamento);
                // Order matters: the default image is set first and stays only if the server
                // configuration offers no usable rotating image.
                CarregarImagensRotativasPontoDeVenda();
            });
        }

        #region Propriedades de interface

        /// <summary>
        /// Exactly one of these two visibilities is Visible at any time, decided by whether
        /// ImagemProduto is null.
        /// </summary>
        public Visibility ImagemPadraoVisibility => ImagemProduto == null ? Visibility.Visible : Visibility.Collapsed;

        public Visibility ImagemProdutoVisibility => ImagemProduto == null ? Visibility.Collapsed : Visibility.Visible;

        #endregion Propriedades de interface

        #region Propriedades

        public Lista<Imagem> Imagens
        {
            get { return GetProperty(() => Imagens); }
            set { SetProperty(() => Imagens, value); }
        }

        public BitmapSource ImagemProduto
        {
            get { return GetProperty(() => ImagemProduto); }
            set
            {
                // The callback refreshes both visibility bindings, since they derive from this
                // property and raise no change of their own.
                SetProperty(() => ImagemProduto, value,
                    () => { RaisePropertiesChanged(() => ImagemPadraoVisibility, () => ImagemProdutoVisibility); });
            }
        }

        #endregion Propriedades

        #region Metodos interface

        public void FecharMethod()
        {
        }

        public bool CanFecharMethod()
        {
            return true;
        }

        public virtual void Load()
        {
            ImagemProduto = null;
        }

        #endregion Metodos interface

        #region Metodos privados

        private void CarregarImagemPadraoPontoDeVenda(IModoFuncionamento modoFuncionamento)
        {
            try
            {
                // A new list replaces the old one, so the default image becomes its only entry; if
                // loading throws, the empty catch can leave Imagens empty.
                Imagens = new Lista<Imagem>();
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // Resolves to BaseDirectory/Images/NomeImagemPadraoPontoDeVenda as an absolute
                // file URI.
                bitmapImage.UriSource = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images",
                    modoFuncionamento.NomeImagemPadraoPontoDeVenda), UriKind.Absolute);
                bitmapImage.EndInit();
                Imagens.Adicionar(new Imagem {ImagemPontoDeVenda = bitmapImage});
            }
            catch (Exception)
            {
            }
        }

        private void CarregarImagensRotativasPontoDeVenda()
        {
            try
            {
                // A payload counts only when its Length exceeds 100; if all three are 100 or less,
                // or there is no server configuration, the default image and any running rotation
                // stay as they are.
                if (HelperObject.IsNull(ConfiguracaoServidorDto) ||
                    (ConfiguracaoServidorDto.Geral.ImagemPontoDeVenda1.Length <= 100 &&
                     ConfiguracaoServidorDto.Geral.ImagemPontoDeVenda2.Length <= 100 &&
                     ConfiguracaoServidorDto.Geral.ImagemPontoDeVenda3.Length <= 100)) return;

                // Uses the list created by CarregarImagemPadraoPontoDeVenda; if it does not exist
                // yet, the resulting exception ends in the empty catch.
                Imagens.Limpar();

                // For example, lengths 0, 5000 and 80 give a one-entry list holding only the
                // second image, and the timer still starts.
                if (ConfiguracaoServidorDto.Geral.ImagemPontoDeVenda1.Length > 100)
                {
                    var bitmap =
                        HelperImage.ToBitmapSource(
                            HelperImage.Decompress(ConfiguracaoServidorDto.Geral.ImagemPontoDeVenda1));
                    Imagens.Adicionar(new Imagem {ImagemPontoDeVenda = bitmap});
                }

                if (ConfiguracaoServidorDto.Geral.ImagemPontoDeVenda2.Length > 100)
                {
                    var bitmap =
                        HelperImage.ToBitmapSource(
                            HelperImage.Decompress(ConfiguracaoServidorDto.Geral.ImagemPontoDeVenda2));
                    Imagens.Adicionar(new Imagem {ImagemPontoDeVenda = bitmap});
                }

                if (ConfiguracaoServidorDto.Geral.ImagemPontoDeVenda3.Length > 100)
                {
                    var bitmap =
                        HelperImage.ToBitmapSource(
                            HelperImage.Decompress(ConfiguracaoServidorDto.Geral.ImagemPontoDeVenda3));
                    Imagens.Adicionar(new Imagem {ImagemPontoDeVenda = bitmap});
                }

                // Starts from the first image before the timer begins advancing.
                Imagens.PosicionarNoPrimeiro();
                AlternarImagens();
            }
            catch (Exception)
            {
            }
        }

        private void AlternarImagens()
        {
            _disposable?.Dispose();
            _disposable = null;
            // Ticks every TempoParaTransicaoDaImagem seconds, so a value of 5 moves to the next
            // image every 5 seconds; Rx raises the ticks on its default scheduler, not through
            // ThreadPrincipal.
            _disposable = Observable.Interval(TimeSpan.FromSeconds(ConfiguracaoServidorDto.Geral
                .TempoParaTransicaoDaImagem.Valor))
                .Subscribe(x => { Imagens.PosicionarNoProximo(); });
        }

        /// <summary>
        /// Stops the rotation; the next reload of the rotating images starts a new one.
        /// </summary>
        public virtual void UnLoad()
        {
            _disposable?.Dispose();
            _disposable = null;
        }

        public virtual bool PodeVoltar()
        {
            return true;
        }

        #endregion Metodos privados

        #region Metodos publicos

        public void LimparImagemProduto()
        {
            ImagemProduto = null;
        }

        #endregion Metodos publicos
    }
}
