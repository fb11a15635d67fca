/*
 * Drives the start and stop of the station service and logs each step with a timestamp in
 * ListaInformacoes. Starting happens in two stages. IniciarServicos starts the client actor
 * system. Only when a ComunicouComServidor event arrives does IniciarServicoPostoService create
 * the server actors. Published events also keep ListaDePdvs and two state flags current, and
 * failure events stop everything through TratamentoDeErro. The flags, together with the server's
 * ServicoIniciado, decide which of the start and stop commands is enabled. Disposing the panel
 * ends every event subscription.
 */
using System;
using System.Reactive.Disposables;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Other.PostoService.Infraestrutura;
using MelriRa.Other.PostoService.Infraestrutura.Events;
using MelriRa.Other.PostoService.Main;
using MelriRa.Other.PostoService.Modulo.Posto.Interfaces;

namespace MelriRa.Other.PostoService.Modulo.Posto.ViewModels.Paineis
{
    public class PainelInicial : UpdateViewBindableBase, IPainelPosto
    {
        private readonly IServerActorSystem _serverActorSystem;
        private readonly Infraestrutura.PostoService _postoService;
        private readonly PostoClientActorSystem _clientActorSystem;
        private readonly CompositeDisposable _compositeDisposable;
        public Lista<string> ListaDePdvs { get; set; } = new Lista<string>();
        public PainelInicial(IEventPublisher eventPublisher, IServerActorSystem serverActorSystem, IClientActorSystem clientActorSystem, Infraestrutura.PostoService postoService)
        {
            _serverActorSystem = serverActorSystem;
            // The cast yields null for any other IClientActorSystem, in which case the start and
            // stop calls throw and land in their catch blocks.
            _clientActorSystem = clientActorSystem as PostoClientActorSystem;
            _postoService = postoService;
            ListaInformacoes = new InformacoesService();
            PararServicoCommand = new DelegateCommand(PararServicos, () => _serverActorSystem.ServicoIniciado);
            IniciarServicoCommand = new DelegateCommand(IniciarServicos, PodeIniciarServicos);
            LimparListaCommand = new DelegateCommand(LimparLista);
            // Each subscription is kept here so Dispose can end them all; list and message work
            // inside the callbacks is handed to ThreadPrincipal.Executar.
            _compositeDisposable = new CompositeDisposable
            {
                eventPublisher.GetEvent<ConnectPontoDeVendaPostoServiceRequest>(message =>
                {
	                ThreadPrincipal.Executar(() =>
                    {
                        ListaDePdvs.Adicionar(message.IpPontoDeVenda);
                    });
                }),
                eventPublisher.GetEvent<DisconnectPontoDeVendaPostoServiceRequest>(message =>
                {
	                ThreadPrincipal.Executar(() =>
                    {
                        ListaDePdvs.Remover(message.IpPontoDeVenda);
                    });
                }),
	            eventPublisher.GetEvent<FalhaDeComunicacaoComConcentrador>(x =>
	            {
		            ThreadPrincipal.Executar(()=>TratamentoDeErro(x.Mensagem));
	            }),
	            eventPublisher.GetEvent<SemCadastroTanquesBombasBicos>(x =>
	            {
		            ThreadPrincipal.Executar(() => TratamentoDeErro(x.Mensagem));
	            }),
	            eventPublisher.GetEvent<SemComunicacaoComServidor>(x =>
	            {
	                // The flags are set directly in the callback, before the dispatched work.
	                // Leaving _iniciandoComunicacaoServidor true keeps PodeIniciarServicos false
	                // after this failure.
	                _comunicandoServidor = false;
	                _iniciandoComunicacaoServidor = true;
                    ThreadPrincipal.Executar(() => TratamentoDeErro(x.Mensagem));
	            }),
	            eventPublisher.GetEvent<ComunicouComServidor>(x =>
	            {
	                // Marks the server as reachable before IniciarServicoPostoService runs,
	                // because that method returns early while _comunicandoServidor is false.
	                _iniciandoComunicacaoServidor = false;
	                _comunicandoServidor = true;
                    ThreadPrincipal.Executar(() =>
	                {
		                ListaInformacoes.MostrarInformacao(FormatarMensagemComDataHora(x.Mensagem));
		                IniciarServicoPostoService();
	                });
                }),
	            eventPublisher.GetEvent<TentandoConexaoServidor>(x =>
	            {
                    ThreadPrincipal.Executar(() => ListaInformacoes.MostrarInformacao(FormatarMensagemComDataHora(x.Mensagem)));
                })
            };
        }

	    /// <summary>
	    /// Shared by every failure event: it shows the error, stops the services and refreshes the
	    /// stop command's enabled state.
	    /// </summary>
	    private void TratamentoDeErro(string mensagem)
	    {
            ListaInformacoes.MostrarErro(FormatarMensagemComDataHora(mensagem));
            PararServicos();
		    PararServicoCommand.RaiseCanExecuteChanged();
	    }
        public void Load()
        {
			IniciarServicos();
        }
        public void Unload()
        {
            PararServicos();
            ListaInformacoes.Limpar();
            RecuperarFocoAsync();
        }
        private void LimparLista()
        {
            ListaInformacoes.Limpar();
        }
        private void IniciarServicoPostoService()
        {
            try
            {
                if (!_comunicandoServidor) return;
                _serverActorSystem.CriarAtores();
                ListaInformacoes.MostrarAviso(FormatarMensagemComDataHora(string.Format("Serviço iniciado em: {0} porta: {1}", _serverActorSystem.Host, _serverActorSystem.Porta)));
                PararServicoCommand.RaiseCanExecuteChanged();
                IniciarServicoCommand.RaiseCanExecuteChanged();
            }
            catch (Exception ex)
            {
                ListaInformacoes.MostrarAviso(FormatarMensagemComDataHora("Erro ao iniciar serviço:"));
                ListaInformacoes.MostrarErro(ex.Message);
            }
        }
        /// <summary>
        /// Allows starting only when nothing is running or in progress. For example, after
        /// SemComunicacaoComServidor the flags are false and true, so this returns false.
        /// </summary>
        private bool PodeIniciarServicos()
        {
            return !_serverActorSystem.ServicoIniciado && !_comunicandoServidor && !_iniciandoComunicacaoServidor;
        }
        public void IniciarServicos()
        {
            try
            {
                // An unconfigured station only gets a warning; no flag changes and the client is
                // not started.
                if (!_postoService.PostoConfigurado)
                {
                    ListaInformacoes.MostrarAviso(FormatarMensagemComDataHora(new PostoNaoConfigurado().Mensagem));
                    return;
                }
                ListaInformacoes.MostrarInformacao(FormatarMensagemComDataHora("Iniciando..."));
                // Set before Iniciar so PodeIniciarServicos reports false while the client is
                // connecting.
                _iniciandoComunicacaoServidor = true;
                _clientActorSystem.Iniciar();
            }
            catch (Exception ex)
            {
                ListaInformacoes.MostrarAviso(FormatarMensagemComDataHora("Erro ao iniciar serviço:"));
                ListaInformacoes.MostrarErro(ex.Message);
            }
        }

        /// <summary>
        /// Stops in order: the station service, then the client connection, then the server actors
        /// if they were started. Failures are only logged, so callers such as TratamentoDeErro and
        /// Unload carry on afterwards.
        /// </summary>
        public void PararServicos()
        {
            try
            {
                // Nothing was started for an unconfigured station, so there is nothing to stop.
                if (!_postoService.PostoConfigurado) return;
                _postoService.Finalizar();
                _clientActorSystem.Desconectar();                
                _comunicandoServidor = false;
                if (_serverActorSystem.ServicoIniciado) _serverActorSystem.Finalizar();
                ListaInformacoes.MostrarInformacao(FormatarMensagemComDataHora("Serviço parado"));
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Erro ao parar serviço", ex);
            }
        }
        /// <summary>
        /// Typed as DelegateCommand rather than ICommand, so RaiseCanExecuteChanged can be called
        /// after state changes.
        /// </summary>
        public DelegateCommand PararServicoCommand { get; set; }
        public DelegateCommand IniciarServicoCommand { get; set; }
        public ICommand LimparListaCommand { get; set; }
        public InformacoesService ListaInformacoes { get; set; }
	    private bool _comunicandoServidor;
	    private bool _iniciandoComunicacaoServidor;

        public void Dispose()
        {
            ListaInformacoes.Dispose();
            ListaDePdvs.Dispose();
            _compositeDisposable.Dispose();
        }
        /// <summary>
        /// Prefixes the text with the current local time as day/month/year and 24-hour
        /// hour:minute:second, followed by four spaces.
        /// </summary>
        private string FormatarMensagemComDataHora(string mensagem)
        {
            return $"{DateTime.Now:dd/MM/yyyy HH:mm:ss}    {mensagem}";
        }
    }
}
