/*
 * Holds the list of image files from the configured folder and moves its selection forward on a
 * timer to form a carousel. A published ConfiguracaoConsultaPreco replaces the stored settings,
 * reloads the files and restarts the timer with the new interval.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Threading;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Other.ConsultaPreco.Infraestrutura;

namespace MelriRa.Other.ConsultaPreco.Modulo.Iniciais.ViewModels
{
    public class ImagensViewModel : BindableBase
    {
        private ConfiguracaoConsultaPreco _configuracaoConsultaPreco;
        /// <summary>
        /// Current timer subscription; it is replaced on each CriarCarrossel.
        /// </summary>
        private IDisposable _carrossel;

        public ImagensViewModel(IEventPublisher eventPublisher, ConfiguracaoConsultaPreco configuracaoConsultaPreco)
        {
            _configuracaoConsultaPreco = configuracaoConsultaPreco;

            eventPublisher.GetEvent<ConfiguracaoConsultaPreco>(configuracao =>
            {
                // The new configuration replaces the injected one before reloading, so the folder
                // and interval come from it.
                _configuracaoConsultaPreco = configuracao;
                CarregarImagens();
                CriarCarrossel();
            });

            Imagens = new Lista<string>();
            CarregarImagens();
            CriarCarrossel();
        }

        private void CriarCarrossel()
        {
            // Disposing the previous timer keeps a single carousel running after a configuration
            // change.
            _carrossel?.Dispose();
            // The interval is in seconds; a setting of 5 advances the selected image every 5
            // seconds. ObserveOn a dispatcher context runs the move on the dispatcher of the
            // constructing thread.
            _carrossel = Observable.Interval(TimeSpan.FromSeconds(_configuracaoConsultaPreco.IntervaloImagemPromocional))
                .ObserveOn(new DispatcherSynchronizationContext())
                .Subscribe(x => Imagens.PosicionarNoProximo());
        }

        private void CarregarImagens()
        {
            Imagens.Limpar();

            // A blank folder leaves the list empty. The extension match is case-sensitive, so
            // "foto.JPG" is not listed.
            if (!string.IsNullOrWhiteSpace(_configuracaoConsultaPreco.CaminhoImagens))
                Imagens.Adicionar(Directory.GetFiles(_configuracaoConsultaPreco.CaminhoImagens)
                    .Where(s => s.EndsWith(".png") || s.EndsWith(".jpg") || s.EndsWith(".jpeg") || s.EndsWith(".gif") || s.EndsWith(".bmp"))
                    .ToListEmptyWhenNull());
        }

        public Lista<string> Imagens { get; set; }
    }
}
