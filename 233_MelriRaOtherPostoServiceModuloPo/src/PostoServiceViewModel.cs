/*
 * View model for the posto screen. It uses four commands to switch SeletorPosto between the
 * initial and configuration panels, tests communication with the configured concentrator, and
 * shuts down services when the main window closes. _configuracao starts as the injected
 * ConfiguracaoPosto and is replaced whenever the event publisher emits a new one, so TestarConexao
 * reads the latest value. Which commands are enabled depends on the active panel: configuration
 * opens only from the initial panel, back works from any other panel, and save or test need the
 * configuration panel with a valid form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Notificacao.Services;
using MelriRa.Other.PostoService.Infraestrutura;
using MelriRa.Other.PostoService.Modulo.Posto.ViewModels.Paineis;
using MelriRa.Other.PostoService.Infraestrutura.Types;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.CompanyTec;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.VWTech;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Galvolio;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Hiro;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.VLTech;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Other.PostoService.Modulo.Posto.ViewModels
{
    public class PostoServiceViewModel : UpdateViewBindableBase
    {
        /// <summary>
        /// Not readonly, because the publisher subscription overwrites it with each newly published
        /// configuration.
        /// </summary>
        private ConfiguracaoPosto _configuracao;
        private readonly Infraestrutura.PostoService _postoService;
        /// <summary>
        /// Holds the ConfiguracaoPosto subscription, which is released when the window closes.
        /// </summary>
        private readonly CompositeDisposable _compositeDisposable;

        public PostoServiceViewModel(SeletorPosto seletorPosto, ConfiguracaoPosto configuracao, IEventPublisher eventPublisher,
            INotificacaoService notificacaoService, Infraestrutura.PostoService postoService)
        {
            _configuracao = configuracao;
            _postoService = postoService;

            SeletorPosto = seletorPosto;
            // Starts on the initial panel, so at first only ConfiguracaoCommand can execute.
            SeletorPosto.Selecionar<PainelInicial>();

            ConfiguracaoCommand = new DelegateCommand(AbrirConfiguracoes, PodeAbrirConfiguracoes);
            VoltarCommand = new DelegateCommand(Voltar, PodeVoltar);
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
            // Shares PodeGravar with GravarCommand, so testing is allowed under exactly the same
            // conditions as saving.
            TestarConexaoCommand = new DelegateCommand(TestarConexao, PodeGravar);

            _compositeDisposable = new CompositeDisposable(
                eventPublisher.GetEvent<ConfiguracaoPosto>(x => _configuracao = x));

            // The handler removes itself as its first step, so its teardown runs at most once even
            // if Closing is raised again.
            Application.Current.MainWindow.Closing += MainWindowOnClosing;
        }

        private void TestarConexao()
        {
            // The form is saved before the test is built, and it stays saved even if the test
            // later fails.
            SeletorPosto.Get<PainelConfiguracao>().Gravar();

            // Each TipoComunicacao type adds its own entries through independent ifs. A type that
            // matches none of them leaves this list empty.
            var concentradorConfiguracaos = new List<IConcentradorConfiguracao>();

            if (_configuracao.TipoComunicacao is XmlTcpIp)
            {
                concentradorConfiguracaos.Add(new ConcentradorConfiguracaoIp(_configuracao.TipoComunicacao.To<XmlTcpIp>().Ip,
                    _configuracao.TipoComunicacao.To<XmlTcpIp>().Porta,
                    _configuracao.TipoComunicacao.To<XmlTcpIp>().Mascara,
                    _configuracao.TipoComunicacao.To<XmlTcpIp>().DNS,
                    _configuracao.TipoComunicacao.To<XmlTcpIp>().Gateway,
                    new List<IBomba>()));
            }

            if (_configuracao.TipoComunicacao is XmlSerial)
            {
                concentradorConfiguracaos.Add(new ConcentradorConfiguracaoCom(
                    _configuracao.TipoComunicacao.To<XmlSerial>().Porta));
            }

            if (_configuracao.TipoComunicacao is XmlUsb)
            {
                concentradorConfiguracaos.Add(new ConcentradorConfiguracaoUsb());
            }

            if (_configuracao.TipoComunicacao is XmlFcm)
            {
                // One master entry per slave, holding the slave number cast to byte and the count
                // of that slave's Bombas. For example, two slaves give two entries.
                IEnumerable<ConcentradorConfiguracaoMaster> load = _configuracao.TipoComunicacao.To<XmlFcm>().Slaves
                    .Select(slave => new ConcentradorConfiguracaoMaster((byte) slave.NumeroSlave, slave.ModoOperacao,
                        slave.Bombas.Count));

                concentradorConfiguracaos.AddRange(load);
            }

            if (_configuracao.TipoComunicacao is XmlIDcode)
            {
                // Same mapping per slave, but each entry gets an empty IBomba list instead of a
                // count.
                IEnumerable<ConcentradorConfiguracaoMab> load = _configuracao.TipoComunicacao.To<XmlIDcode>().Slaves
                    .Select(slave => new ConcentradorConfiguracaoMab((byte) slave.NumeroSlave, slave.ModoOperacao,
                        new List<IBomba>()));

                concentradorConfiguracaos.AddRange(load);
            }

            if (_configuracao.TipoComunicacao is XmlConfiguracaoNaoNecessaria)
            {
                concentradorConfiguracaos.Add(new ConcentradorConfiguracaoNaoNecessaria());
            }

            // Building the communication, choosing the factory and testing all sit inside the try,
            // so an unknown brand or a failed test is shown through HelperException instead of
            // being thrown on.
            try
            {
                IConcentradorComunicacao concentradorComunicacao =
                    new ConcentradorComunicacao(concentradorConfiguracaos);

                IConcentradorFactory concentradorFactory;

                switch (_configuracao.MarcaConcentrador)
                {
                    case MarcaConcentrador.CompanyTec:
                        concentradorFactory = new ConcentradorFactory<CompanyTec>(concentradorComunicacao);
                        break;
                    case MarcaConcentrador.VWTech:
                        concentradorFactory = new ConcentradorFactory<VWTech>(concentradorComunicacao);
                        break;
                    case MarcaConcentrador.Galvolio:
                        concentradorFactory = new ConcentradorFactory<Galvolio>(concentradorComunicacao);
                        break;
                    case MarcaConcentrador.Hiro:
                        concentradorFactory = new ConcentradorFactory<Hiro>(concentradorComunicacao);
                        break;
                    case MarcaConcentrador.VLTech:
                        concentradorFactory = new ConcentradorFactory<VLTech>(concentradorComunicacao);
                        break;
                    default:
                        // A brand without a case here ends up in the catch below and is shown as
                        // an error.
                        throw new ArgumentOutOfRangeException();
                }

                string ultimoAbastecimento = concentradorFactory.TestarComunicacao();
                string msgUltimoAbastecimento = string.Empty;

                // The result is added to the message only when it is longer than one character; an
                // empty or one-character string shows just the success line.
                if (ultimoAbastecimento.Length > 1)
                {
                    msgUltimoAbastecimento = $"{Environment.NewLine}Último abastecimento: {ultimoAbastecimento}";
                }

                // Reached only when TestarComunicacao returns without throwing.
                DialogoFactory.MostrarDialogoConfirma(
                    $"Comunicou com concentrador!{msgUltimoAbastecimento}",false, HorizontalAlignment.Center);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        public ICommand ConfiguracaoCommand { get; set; }
        public ICommand VoltarCommand { get; set; }
        public ICommand GravarCommand { get; set; }
        public ICommand TestarConexaoCommand { get; set; }

        public SeletorPosto SeletorPosto { get; set; }

        private bool PodeAbrirConfiguracoes()
        {
            return SeletorPosto.Painel.Is<PainelInicial>();
        }

        private void AbrirConfiguracoes()
        {
            SeletorPosto.Selecionar<PainelConfiguracao>();
        }

        private bool PodeVoltar()
        {
            return !SeletorPosto.Painel.Is<PainelInicial>();
        }

        private void Voltar()
        {
            SeletorPosto.Selecionar<PainelInicial>();
        }

        private bool PodeGravar()
        {
            // The && short-circuits, so Get<PainelConfiguracao>().Formulario is read only when
            // that panel is the active one.
            return SeletorPosto.Painel.Is<PainelConfiguracao>() &&
                   SeletorPosto.Get<PainelConfiguracao>().Formulario.Valido;
        }

        private void Gravar()
        {
            SeletorPosto.Get<PainelConfiguracao>().Gravar();
            // Returning to the initial panel disables save, test and back until configuration is
            // opened again.
            Voltar();
        }

        private void MainWindowOnClosing(object sender, CancelEventArgs e)
        {
            Application.Current.MainWindow.Closing -= MainWindowOnClosing;
            // Services are stopped before the panels are disposed. After that, PostoService and
            // the event subscription are released.
            SeletorPosto.Get<PainelInicial>().PararServicos();
            SeletorPosto.Get<PainelInicial>().Dispose();
            SeletorPosto.Get<PainelConfiguracao>().Dispose();
            _postoService.Dispose();
            _compositeDisposable.Dispose();
        }
    }
}
