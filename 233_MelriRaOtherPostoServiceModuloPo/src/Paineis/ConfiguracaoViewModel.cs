/*
 * Edits a station's concentrator setup in a WPF panel: brand, communication type, server IP,
 * company, local IP and startup options. ProjectedAsViewModel loads values from the stored
 * ConfiguracaoPosto, selects the brand, rebuilds the communication types for it and, if the
 * station is already configured, runs a connection test. The test sends a ConnectPostoTestRequest
 * through a client actor. A published ConnectPostoTestResponse fills the companies and attendants
 * on the dispatcher and raises AlterouConcentradorFrentistaEvent, while a
 * PostoTesteSemConexaoServidor event marks the panel inactive. Atualizar builds a new
 * ConfiguracaoPosto from the current selections and adds or removes the "Posto G6" scheduled task.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Input;
using Akka.Actor;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Crosscutting.Windows;
using MelriRa.Other.PostoService.Infraestrutura;
using MelriRa.Other.PostoService.Infraestrutura.Events;
using MelriRa.Other.PostoService.Infraestrutura.Types;
using MelriRa.Other.PostoService.Main;
using DevExpress.Mvvm.Native;

namespace MelriRa.Other.PostoService.Modulo.Posto.ViewModels.Paineis
{
    public class ConfiguracaoViewModel : ViewModelValidationBase, IViewModelBase
    {
        /// <summary>
        /// Not readonly because it is replaced whenever a ConfiguracaoPosto event is published, so
        /// later brand changes and restored selections read the latest one.
        /// </summary>
        private ConfiguracaoPosto _configuracaoPosto;
        private readonly IEventPublisher _eventPublisher;
        private readonly IClientActorSystem _clientActorSystem;
        private readonly IAgendadorDeTarefas _agendadorDeTarefas;
        /// <summary>
        /// Subscription to the no-connection event, created by TestarConexao and disposed by the
        /// response handler or by the no-connection handler.
        /// </summary>
        private IDisposable _conexaoPostoTestSubscribe;
        private readonly CompositeDisposable _compositeDisposable;
        public IEnumerable<KeyValuePair<string,string>> Frentistas { get; private set; }
        public event EventHandler<ConcentradorFrentistaEventArgs> AlterouConcentradorFrentistaEvent;

        public ConfiguracaoViewModel(ConfiguracaoPosto configuracaoPosto , IEventPublisher eventPublisher, IClientActorSystem clientActorSystem, IAgendadorDeTarefas agendadorDeTarefas)
        {
            _configuracaoPosto = configuracaoPosto;
            _eventPublisher = eventPublisher;
            _clientActorSystem = clientActorSystem;
            _agendadorDeTarefas = agendadorDeTarefas;

            //Empresa
            Empresas = new Lista<KeyValuePair<string, string>>();

            // Both subscriptions stay active until Dispose disposes this composite.
            _compositeDisposable = new CompositeDisposable(
                eventPublisher.GetEvent<ConnectPostoTestResponse>(x => 
                    {
                        // Once a response arrives, the no-connection subscription is dropped so
                        // that a later no-connection event no longer sets Ativo back to false.
                        _conexaoPostoTestSubscribe?.Dispose();

                        // Bound properties and lists are changed on the application dispatcher
                        // thread.
                        Application.Current.Dispatcher.Invoke(() =>
                            {
                                Ativo = true;
                                Empresas.Limpar();
                                Empresas.Adicionar(x.Empresas);

                                // With no saved company the first received company is selected;
                                // otherwise the one whose key equals the saved IdEmpresa.
                                if (string.IsNullOrWhiteSpace(_configuracaoPosto.IdEmpresa))
                                    Empresas.PosicionarNoPrimeiro();
                                else
                                    Empresas.Posicionar(y => y.Key == _configuracaoPosto.IdEmpresa);

                                // Frentistas raises no change notification; listeners receive the
                                // new list through the event raised next.
                                Frentistas = x.Frentistas;
                                OnAlterouConcentradorFrentista();
                                RecuperarFocoAsync();
                            }
                        );
                    }
                ),
                eventPublisher.GetEvent<ConfiguracaoPosto>(config => _configuracaoPosto = config)
            );

            // The command is enabled only while PodeTestarConexao holds.
            TestarConexaoCommand = new DelegateCommand(TestarConexao, PodeTestarConexao);

            TiposComunicacao = new ListaTipoComunicacao();

            Marcas = new Lista<KeyValuePair<string, MarcaConcentrador>>();
            
            // Any change in the communication type list re-evaluates Valid and
            // TiposComunicacaoVisivel.
            TiposComunicacao.PropertyChanged += TiposComunicacaoOnPropertyChanged;
        }

        private void TiposComunicacaoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Valid);
            RaisePropertyChanged(() => TiposComunicacaoVisivel);
        }

        private void TestarConexao()
        {
            try
            {
                // The no-connection listener is attached before the request is sent, so the event
                // cannot arrive before anyone is listening.
                _conexaoPostoTestSubscribe = _eventPublisher.GetEvent<PostoTesteSemConexaoServidor>(timeout =>
                    {
                        // Ativo false makes the Range rule on Ativo fail, so the configuration
                        // counts as invalid until a test succeeds.
                        _conexaoPostoTestSubscribe.Dispose();
                        Ativo = false;
                        DialogoFactory.MostrarDialogoConfirma("Sem conexão com o servidor!", HorizontalAlignment.Center);
                    }
                );
                ExecutarTesteConexao();
            }
            catch
            {
                // ignored
            }
        }

        private void ExecutarTesteConexao()
        {
            // A new client actor is created for every test.
            var clientActor =
                _clientActorSystem.Criar<ConexaoTestClientActor>();
            clientActor.Tell(new ConnectPostoTestRequest { Ip = IpServidor });
        }

        private bool PodeTestarConexao()
        {
            return !string.IsNullOrWhiteSpace(IpServidor) && IpServidor != "127.0.0.1";
        }
        
        public bool IniciarMinimizado
        {
            get { return GetProperty(() => IniciarMinimizado); }
            set { SetProperty(() => IniciarMinimizado, value); }
        }

        public bool IniciarComWindows
        {
            get { return GetProperty(() => IniciarComWindows); }
            set { SetProperty(() => IniciarComWindows, value); }
        }

        [CustomValidation(typeof(ConfiguracaoViewModel), nameof(ValidarValor),
             ErrorMessage = "O endereço 'IP ou nome do servidor' informado não é válido.")]
        public string IpServidor
        {
            get { return GetProperty(() => IpServidor); }
            set { SetProperty(() => IpServidor, value); }
        }

        public string Ip
        {
            get { return GetProperty(() => Ip); }
            set { SetProperty(() => Ip, value); }
        }

        public static ValidationResult ValidarValor(object value, ValidationContext context)
        {
            var texto = value as string ?? string.Empty;

            return texto == string.Empty || texto == "127.0.0.1"
                ? new ValidationResult(string.Empty)
                : ValidationResult.Success;
        }

        public Lista<KeyValuePair<string, string>> Empresas
        {
            get { return GetProperty(() => Empresas); }
            set { SetProperty(() => Empresas, value); }
        }

        /// <summary>
        /// A range from true to true accepts only true, so the panel stays invalid until a
        /// connection test response sets Ativo.
        /// </summary>
        [Range(typeof(bool), "true", "true", ErrorMessage = "Configuração inválida")]
        public bool Ativo
        {
            get { return GetProperty(() => Ativo); }
            set { SetProperty(() => Ativo, value); }
        }

        private void MarcasOnAlterouItemSelecionadoEvent(object sender, KeyValuePair<string, MarcaConcentrador> keyValuePair)
        {
            AlterouItemSelecionado(keyValuePair);
        }

        /// <summary>
        /// VeederRoot yields Fcm and IDcode; AbasTpd yields TcpIpAll and Serial, plus Usb only when
        /// AmbienteTeste.IsValid; Orpec yields only ConfiguracaoNaoNecessaria; every other brand
        /// yields TcpIp and Serial. The first option is then selected and listeners are notified.
        /// </summary>
        private void AlterouItemSelecionado(KeyValuePair<string, MarcaConcentrador> keyValuePair)
        {
            if ((int)keyValuePair.Value == (int)MarcaConcentrador.VeederRoot)
            {
                TiposComunicacao.Limpar();
                TiposComunicacao.Adicionar(new Fcm(_configuracaoPosto));
                TiposComunicacao.Adicionar(new IDcode(_configuracaoPosto));
            }
            else if (keyValuePair.Value == MarcaConcentrador.AbasTpd)
            {
                TiposComunicacao.Limpar();
                TiposComunicacao.Adicionar(new TcpIpAll(_configuracaoPosto));
                TiposComunicacao.Adicionar(new Serial(_configuracaoPosto));

                if(AmbienteTeste.IsValid)
                    TiposComunicacao.Adicionar(new Usb());
            }
            else if (keyValuePair.Value == MarcaConcentrador.Orpec)
            {
                TiposComunicacao.Limpar();
                TiposComunicacao.Adicionar(new ConfiguracaoNaoNecessaria());
            }
            else
            {
                TiposComunicacao.Limpar();
                TiposComunicacao.Adicionar(new TcpIp(_configuracaoPosto));
                TiposComunicacao.Adicionar(new Serial(_configuracaoPosto));
            }

            TiposComunicacao.PosicionarNoPrimeiro();
            OnAlterouConcentradorFrentista();
        }

        /// <summary>
        /// Atualizar runs on each raise, so every notification also adds or removes the scheduled
        /// startup task according to IniciarComWindows.
        /// </summary>
        private void OnAlterouConcentradorFrentista() => AlterouConcentradorFrentistaEvent?.Invoke(this, new ConcentradorFrentistaEventArgs(Atualizar(),Frentistas));        

        [Valid]
        public ListaTipoComunicacao TiposComunicacao
        {
            get { return GetProperty(() => TiposComunicacao); }
            set { SetProperty(() => TiposComunicacao, value); }
        }

        /// <summary>
        /// For example, Ativo true with two types shows the types; an inactive panel or an empty
        /// list hides them.
        /// </summary>
        public bool TiposComunicacaoVisivel => Ativo && TiposComunicacao.Numero > 0;

        public Lista<KeyValuePair<string, MarcaConcentrador>> Marcas { get; protected set; }

        /// <summary>
        /// AlterouItemSelecionado is called directly after positioning, so the types for the saved
        /// brand exist whether or not Posicionar raised the selection event.
        /// </summary>
        public void ProjectedAsViewModel()
        {
            IniciarComWindows = _agendadorDeTarefas.Existe("Posto G6");
            Marcas.Adicionar(HelperEnum.ObterParDeValores<MarcaConcentrador>());
            Marcas.AlterouItemSelecionadoEvent += MarcasOnAlterouItemSelecionadoEvent;
            Marcas.Posicionar(x => (int) x.Value == (int) _configuracaoPosto.MarcaConcentrador);

            AlterouItemSelecionado(Marcas.ItemSelecionado);

            IpServidor = _configuracaoPosto.IpServidor;
            Ip = _configuracaoPosto.Ip;
            IniciarMinimizado = _configuracaoPosto.IniciarMinimizado;

            // For an unconfigured station no saved type is restored and no test runs, so Ativo
            // stays false.
            if (!_configuracaoPosto.PostoConfigurado)
                return;

            // Orpec has a single option; other brands select the type whose TipoXml equals the
            // runtime type of the saved communication.
            if (_configuracaoPosto.MarcaConcentrador == MarcaConcentrador.Orpec)
                TiposComunicacao.PosicionarNoPrimeiro();
            else
                TiposComunicacao.Posicionar(x => x.TipoXml == _configuracaoPosto.TipoComunicacao.GetType());

            ExecutarTesteConexao();
        }

        public void ProjectedAsListaViewModel()
        {
            
        }

        /// <summary>
        /// Besides building the result, this updates the scheduled task, so every call has a side
        /// effect.
        /// </summary>
        public ConfiguracaoPosto Atualizar()
        {
            if (IniciarComWindows)
                _agendadorDeTarefas.Adicionar("Posto G6", "PostoG6.exe", ConstantesDeNomes.DiretorioServidorPosto);
            else
                _agendadorDeTarefas.Remover("Posto G6");

            return ConfiguracaoPosto.Criar()
                .ComMarca(Marcas.ItemSelecionado.Value)
                .ComTipoComunicacao(TiposComunicacao.ItemSelecionado)
                .ComIpServidor(IpServidor)
                .ComIdEmpresa(Empresas.ItemSelecionado.Key)
                .ComIp(Ip)
                .ComIniciarMinimizado(IniciarMinimizado);
        }

        public ICommand TestarConexaoCommand { get; set; }

        #region IDisposable
         
        /// <summary>
        /// Handlers are detached before each list is disposed, then the event subscriptions end,
        /// then the base class is disposed.
        /// </summary>
        public override void Dispose()
        {
            Empresas.Dispose();
            TiposComunicacao.PropertyChanged -= TiposComunicacaoOnPropertyChanged;
            TiposComunicacao.Dispose();
            Marcas.AlterouItemSelecionadoEvent -= MarcasOnAlterouItemSelecionadoEvent;
            Marcas.Dispose();            
            _compositeDisposable.Dispose();
            base.Dispose();
        }

        #endregion
    }
}
