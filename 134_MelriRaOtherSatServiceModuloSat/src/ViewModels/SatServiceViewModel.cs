/*
 * Shell view model for the SAT screen. It holds SeletorSat, which switches between the initial,
 * options and configuration panels, and its commands are enabled by the current panel and two
 * flags. Those flags change on HabilitacaoSatResponse and ConfiguracaoSat events, and the handlers
 * are run on the UI thread through a scheduler captured in the constructor. Construction also
 * creates the HabilitacaoClientActor, resolves the notification service and hooks main-window
 * closing so the initial panel's services stop.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using DevExpress.Mvvm;

using Microsoft.Practices.Unity;

using MelriRa.Other.SatService.Infraestrutura;

namespace MelriRa.Other.SatService.Modulo.Sat.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Event;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Notificacao.Services;

    using MelriRa.Other.SatService.Main;

    using Paineis;

    public class SatServiceViewModel : UpdateViewBindableBase
    {
        private ConfiguracaoSat _configuracao;
        /// <summary>
        /// This stays false until the first HabilitacaoSatResponse arrives. A later response with
        /// an empty company list sets it back to false and disables Options.
        /// </summary>
        private bool _dadosEmpresasHabilitacaoRecebidos;

        public SatServiceViewModel(SeletorSat seletorSat, IClientActorSystem clientActorSystem, ConfiguracaoSat configuracao, IEventPublisher eventPublisher, IUnityContainer container)
        {
            this._configuracao = configuracao;

            this.SeletorSat = seletorSat;
            this.SeletorSat.Selecionar<PainelInicial>();

            // FromCurrentSynchronizationContext throws InvalidOperationException when there is no
            // current synchronization context, so this view model must be built on the UI thread.
            var currentTaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            eventPublisher.GetEvent<HabilitacaoSatResponse>(response =>
            {
                Task.Factory.StartNew(() =>
                {
                    this._dadosEmpresasHabilitacaoRecebidos = response.DadosEmpresas.Any();
                    this.RecuperarFoco();
                }, CancellationToken.None, TaskCreationOptions.None, currentTaskScheduler);
            });

            eventPublisher.GetEvent<ConfiguracaoSat>(config =>
            {                
                Task.Factory.StartNew(() =>
                {
                    this._configuracao = config;
                    this.RecuperarFoco();
                }, CancellationToken.None, TaskCreationOptions.None, currentTaskScheduler);
            });

            this.OpcaoCommand = new DelegateCommand(this.AbrirOpcoes, this.PodeAbrirOpcoes);
            this.ConfiguracaoCommand = new DelegateCommand(this.AbrirConfiguracoes, this.PodeAbrirConfiguracoes);
            this.VoltarCommand = new DelegateCommand(this.Voltar, this.PodeVoltar);
            this.GravarCommand = new DelegateCommand(this.Gravar, this.PodeGravar);
            
            // Application.Current.MainWindow must already exist when this view model is
            // constructed.
            Application.Current.MainWindow.Closing += MainWindowOnClosing;

            clientActorSystem.Criar<HabilitacaoClientActor>();

            // The resolved service is not kept; resolving it just makes the container build it.
            container.Resolve<INotificacaoService>();
        }

        private void AbrirOpcoes()
        {
            this.SeletorSat.Selecionar<PainelOpcao>();
        }

        private bool PodeAbrirOpcoes()
        {
            // Example: on PainelInicial, with companies received but SatConfigurado false, Options
            // stays disabled until a ConfiguracaoSat with SatConfigurado true arrives.
            return this.SeletorSat.Painel.Is<PainelInicial>() && this._dadosEmpresasHabilitacaoRecebidos && this._configuracao.SatConfigurado;
        }

        private bool PodeGravar() =>
            this.SeletorSat.Painel.Is<PainelConfiguracao>() && this.SeletorSat.Get<PainelConfiguracao>().Formulario.Valido;

        private void Gravar()
        {
            this.SeletorSat.Get<PainelConfiguracao>().Gravar();
            // After saving, the view returns to the initial panel.
            this.Voltar();
        }

        private bool PodeVoltar() =>
            !this.SeletorSat.Painel.Is<PainelInicial>();

        private void Voltar()
        {
            this.SeletorSat.Selecionar<PainelInicial>();
        }

        private bool PodeAbrirConfiguracoes() => this.SeletorSat.Painel.Is<PainelInicial>();

        private void AbrirConfiguracoes()
        {
            this.SeletorSat.Selecionar<PainelConfiguracao>();
        }

        private void MainWindowOnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The handler unsubscribes first, so it runs once. It stops the services of
            // PainelInicial fetched with Get, whichever panel is showing.
            Application.Current.MainWindow.Closing -= MainWindowOnClosing;
            this.SeletorSat.Get<PainelInicial>().PararServicos();
        }

        public ICommand ConfiguracaoCommand { get; set; }
        public ICommand VoltarCommand { get; set; }
        public ICommand GravarCommand { get; set; }
        public ICommand OpcaoCommand { get; set; }

        public SeletorSat SeletorSat { get; set; }
    }
}
