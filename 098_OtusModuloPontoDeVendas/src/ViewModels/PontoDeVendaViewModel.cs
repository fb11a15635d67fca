/*
 * Screen view model for the point of sale. It holds the available operating modes, picks the
 * starting one from the last mode saved in client configuration, and loads, unloads and persists
 * modes as the user switches. Number keys switch modes, and switching is blocked while TEF card
 * transactions have pending responses and, after the first choice, for users without permission.
 * It also listens for a few application events, polls a Windows sync service every five seconds
 * and restarts it after repeated stopped readings, and asks for confirmation before closing when
 * contingency NF-e documents remain untransmitted.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;
using MelriRa.Infrastructure.Crosscutting.Tef.Events;
using Otus.Infraestrutura.DelegateCommands;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.PontoDeVendas.Estados;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Prism.Commands;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using System.Windows.Input;
using System.ServiceProcess;
using MelriRa.Infrastructure.Crosscutting.Message;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class PontoDeVendaViewModel : BaseMinimizar
    {
        private readonly IConfiguracaoClientService _configuracaoClientService;
        /// <summary>
        /// Holds the constructor's event subscriptions for the life of the screen.
        /// </summary>
        private readonly CompositeDisposable _subscriptionsMain;
        /// <summary>
        /// Subscriptions to the current Tef instance; replaced each time a new Tef is published.
        /// </summary>
        private CompositeDisposable _subscriptions;
        private IList<IModoFuncionamento> _modosFuncionamento;
        private IDisposable _disposable;
        /// <summary>
        /// Static, so every instance shares this count of stopped readings.
        /// </summary>
        private static int _contador;
        /// <summary>
        /// False while a TEF session has pending responses; the ModoFuncionamento setter ignores
        /// changes then.
        /// </summary>
        private bool _podeMudarModoFuncionamento = true;
        public PontoDeVendaViewModel(IList<IModoFuncionamento> modosFuncionamento, IEventPublisher eventPublisher,
            IConfiguracaoClientService configuracaoClientService)
        {
            // Both commands have a can-execute that always returns false, so they stay disabled.
            EntregarCommand = new DevExpress.Mvvm.DelegateCommand(() => { }, () => false);

            CtrlF2Command = new DevExpress.Mvvm.DelegateCommand(() => { }, () => false);

            // Assigned before ModosFuncionamento because that setter reads the saved configuration
            // through this service.
            _configuracaoClientService = configuracaoClientService;

            ModosFuncionamento = modosFuncionamento;

            SetarAtalhos(modosFuncionamento);
            
            var subscription = new CompositeDisposable();

            subscription.Add(eventPublisher.GetEvent<Tef>((tef) =>
            {
                // Drops handlers attached to the previous Tef before subscribing to the new one.
                _subscriptions?.Dispose();

                _subscriptions = new CompositeDisposable
                {
                    tef.WhenDepoisCancelarTransacoesEvent.Subscribe((TefDepoisCancelarTransacoesEventArgs args) =>
                    {
                        _podeMudarModoFuncionamento = true;
                    }),
                    tef.WhenDepoisConfirmarTransacoesEvent.Subscribe((TefDepoisConfirmarTransacoesEventArgs args) =>
                    {
                        _podeMudarModoFuncionamento = true;
                    })
                };

                // A Tef arriving with pending responses locks mode changes until it confirms or
                // cancels its transactions.
                _podeMudarModoFuncionamento = !tef.RespostasPendentes.Any();
            }));

            subscription.Add(eventPublisher.GetEvent<TerminouNotaFiscalManualPostoEvent>((TerminouNotaFiscalManualPostoEvent x) =>
            { 
                // Goes back to the fiscal coupon mode, still subject to the permission and TEF
                // checks in the setter.
                ModoFuncionamento = (ModosFuncionamento).FirstOrDefault(i => i is ModoFuncionamentoCupomFiscal);
            }));

            subscription.Add(eventPublisher.GetEvent<ChamarRestauranteEvent>((ChamarRestauranteEvent @event) =>
            {

                var navegacao = new NavigationParameters();
                navegacao.Add("BloquearNavegacaoPessoa", true);
                navegacao.Add("Comanda", @event.Comanda);

                // The navigation result is ignored; the parameters lock the person navigation and
                // pass the comanda to the restaurant view.
                Navegar("RestauranteView", navigationResult =>
                {

                }, navegacao);
            }));

            _subscriptionsMain = subscription;

            // Assumed running until the first poll, five seconds later, reports otherwise.
            SincronizadorRodando = true;
            // Observable.Interval fires on a background scheduler, so Monitorar runs off the UI
            // thread.
            _disposable = Observable.Interval(System.TimeSpan.FromSeconds(5)).Subscribe(x =>
             {
                 Monitorar();
             });
        }

        private void Monitorar()
        {
            try
            {
                var serviceControlador = new ServiceController("SincronizadorZenrizo");

                serviceControlador.Refresh();

                // The count below is not reset when the service is running, so stopped readings
                // add up even when they are not in a row.
                SincronizadorRodando = serviceControlador.Status == ServiceControllerStatus.Running;

                if (serviceControlador.Status != ServiceControllerStatus.Running)
                {
                    _contador++;
                }

                // At a five-second interval, ten straight stopped readings mean a start attempt
                // after about fifty seconds.
                if (_contador == 10)
                {
                    _contador = 0;
                    // The count is cleared before Start, so a failed start still waits another ten
                    // readings before retrying.
                    serviceControlador.Start();
                }
            }
            catch (Exception ex)
            {                
                //Não apaguem essa exceção
            }
        }

        public bool SincronizadorRodando
        {
            get
            {
                return GetProperty(() => SincronizadorRodando);
            }
            set
            {
                SetProperty(() => SincronizadorRodando, value);
            }
        }


        /// <summary>
        /// Assigns D1, D2 and so on in list order; the label is the key value minus 34, so Key.D1
        /// (35) shows "1" and Key.D2 (36) shows "2".
        /// </summary>
        private void SetarAtalhos(IList<IModoFuncionamento> modosFuncionamento)
        {
            var gesture = Key.D1;

            foreach (var modoFuncionamento in modosFuncionamento)
            {
                modoFuncionamento.SetarAtalho(new KeyCustom(gesture, ((byte)gesture - 34).ToString()), () =>
                {
                    // A shortcut for a disabled mode does nothing.
                    if (modoFuncionamento.Habilitado)
                    {
                        ModoFuncionamento = modoFuncionamento;
                    }
                });

                gesture += 1;
            }
        }

        public IList<IModoFuncionamento> ModosFuncionamento
        {
            get { return _modosFuncionamento; }
            protected set
            {
                _modosFuncionamento = value;

                // Each time the list is assigned, a starting mode is chosen again from the saved
                // configuration.
                SetarModoFuncionamento(_modosFuncionamento.FirstOrDefault());
            }
        }

        private void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento)
        {
            // Holds the type name of the mode chosen last, or null when no configuration is
            // returned.
            var ultimoModoFuncionamento = _configuracaoClientService.ObterConfiguracao()?.UltimoModoFuncionamento;
           
            // The saved mode is restored only if a mode of that type exists and is enabled;
            // otherwise the first enabled mode is used, or null if none is enabled.
            if (ModosFuncionamento.Any(x => x.GetType().Name == ultimoModoFuncionamento && x.Habilitado))
            {
                ModoFuncionamento = string.IsNullOrWhiteSpace(ultimoModoFuncionamento)
                    ? modoFuncionamento
                    : ModosFuncionamento.FirstOrDefault(x => x.GetType().Name == ultimoModoFuncionamento && x.Habilitado);
            }
            else
            {                
                ModoFuncionamento = ModosFuncionamento.FirstOrDefault(x => x.Habilitado);
            }

            // Marks the chosen mode as the last used one.
            ModoFuncionamento?.SetarComoUltimoModoFuncionamento();
        }

        public bool PermiteAlterarModoFuncionamento =>
            DadosSistema.VerificarPermissao<PontoDeVenda, PermitirAlterarModoFuncionamentoPontoDeVenda>();

        public IModoFuncionamento ModoFuncionamento
        {
            get
            {
                return GetProperty(() => ModoFuncionamento);
            }
            set
            {
                // The permission check only applies once a mode is set, so the initial choice is
                // always possible.
                if (ModoFuncionamento != null)
                {
                    if (PermiteAlterarModoFuncionamento == false)
                    {
                        return;
                    }
                }

                if (!_podeMudarModoFuncionamento)
                    return;

                // The outgoing mode is unloaded before the new one is stored.
                ModoFuncionamento?.UnLoad();

                SetProperty(() => ModoFuncionamento, value, OnModoFuncionamentoChanged);
              
            }
        }

        private void OnModoFuncionamentoChanged()
        {
            // Loads the new mode and saves its type name, so the next start reopens in it.
            ModoFuncionamento.Load();
            
            var configuracaoClient =
                _configuracaoClientService.ObterConfiguracao();
            
            configuracaoClient.SetarUltimoModoFuncionamento(ModoFuncionamento.GetType().Name);

            _configuracaoClientService.Salvar(configuracaoClient);
        }

        public ICommand EntregarCommand { get; set; }

        public ICommand  CtrlF2Command { get; set; }

        /// <summary>
        /// Stops the polling timer, then the TEF and event subscriptions, before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            _disposable?.Dispose();
            _disposable = null;

            _subscriptions?.Dispose();
            _subscriptionsMain?.Dispose();

            base.Dispose();
        }

        public override void FecharView()
        {
            // Pergunta ao usuário se deseja ainda emoitir uma NFC-e em contigencia
            if (ModoFuncionamento.Is<ModoFuncionamentoNfce>() && ModoFuncionamento.To<ModoFuncionamentoNfce>()?.TipoEmissao == 9)
            {
                // Asks the NF-e service through its channel how many contingency documents are
                // still untransmitted.
                var quantidade = DadosSistema.GetService()
                    .Canal<INotaFiscalConsumidorEletronicaModuleService, int>(service => service.QuantidadeDocumentosEmitidosEmContingencia());

                if (quantidade > 0)
                {
                    // Any answer other than Yes leaves the view open.
                    if (DialogoFactory.MostrarDialogoSimNao(
                        $"{quantidade} notas fiscais emitidas em contingência não foram transmitidas. Continuar mesmo assim?") != System.Windows.MessageBoxResult.Yes)
                        return;
                }
            }

            base.FecharView();
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // Refreshes the resolution after the base has handled the new parameters.
            Resolucao?.Update();
        }
    }
}
