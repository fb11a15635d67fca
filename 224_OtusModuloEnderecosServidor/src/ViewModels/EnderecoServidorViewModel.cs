/*
 * Drives the screen where the user picks the address of the server. The constructor fills Ips with
 * the saved address, the machine name and the local IPs. ConfirmarCommand first tests the chosen
 * address on a background task. It then saves it on the UI thread and queues a restart of a
 * Windows service. When that finishes, it closes the view and re-initialises the session.
 * _configurando blocks repeat confirmations while this runs, and Dispose removes the event
 * subscription.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.Interfaces;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Event;
using Otus.Infraestrutura.Events;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Servico;
using System.ServiceProcess;

namespace Otus.Modulo.EnderecosServidor.ViewModels
{
  public class EnderecoServidorViewModel : NavigationBase
  {
    private readonly IConfiguracaoClientService _configuracaoClientService;

    private readonly IAutenticacaoService _autenticacaoService;

    private readonly IWService _wService;

    private readonly IExecutarProcessoService _executarProcessoService;

    /// <summary>
    /// Set when a confirmation starts, cleared on failure or when the queued process completes.
    /// </summary>
    private bool _configurando;

    private IDisposable _subscription;

    public EnderecoServidorViewModel(IConfiguracaoClientService configuracaoClientService, IAutenticacaoService autenticacaoService, IWService wService,
      IExecutarProcessoService executarProcessoService, IEventPublisher eventPublisher)
      : base("Endereço do servidor")
    {
      _configuracaoClientService = configuracaoClientService;
      _autenticacaoService = autenticacaoService;
      _wService = wService;
      _executarProcessoService = executarProcessoService;

      ConfirmarCommand = new AsyncCommand(Confirmar, PodeConfirmar);

      ViewModel = new EnderecoIpViewModel(string.Empty);

      // The database can be configured after this screen opens. Re-raising CanExecuteChanged on
      // the main thread lets the button re-check DadosSistema.BancoDadosConfigurado.
      _subscription = eventPublisher.GetEvent<MongoDbConfiguradoEvent>().Subscribe(@event =>
        {
          ThreadPrincipal.Executar(() => ConfirmarCommand.RaiseCanExecuteChanged());
        });

      Ips = new Lista<string>();

      ConfiguracaoClient config = _configuracaoClientService.ObterConfiguracao();

      if (config.IpValido)
      {
        Ips.Adicionar(config.Ip);
      }

      try
      {
        string nome = Environment.MachineName;

        // Matching is case-insensitive. For example, "PC01" is skipped if "pc01" is already
        // listed.
        if (!Ips.Existe(x => x.ToLower().Equals(nome.ToLower())))
        {
          Ips.Adicionar(nome);
        }

        foreach (string ip in HelperIp.GetLocalIpsAddress())
        {
          if (!Ips.Existe(x => x.ToLower().Equals(ip.ToLower())))
          {
            Ips.Adicionar(ip);
          }
        }

        // After loading, the list is positioned on its first entry, so a valid saved address takes
        // precedence when present.
        Ips.PosicionarNoPrimeiro();
      }
      catch(Exception ex)
      {
        HelperException.ShowLastException(ex);
      }
    }

    public Lista<string> Ips
    {
      get { return GetProperty(() => Ips); }
      set { SetProperty(() => Ips, value); }
    }

    public EnderecoIpViewModel ViewModel
    {
      get { return GetProperty(() => ViewModel); }
      set { SetProperty(() => ViewModel, value); }
    }

    private bool PodeConfirmar()
    {
      // All four must hold: no confirmation in progress, a view model present, a valid Ip, and a
      // configured database.
      return !_configurando && ViewModel != null && ViewModel.Valido && DadosSistema.BancoDadosConfigurado;
    }

   

    private async Task Confirmar()
    {
      try
      {
        string ip = ViewModel?.Ip ?? string.Empty;
                // The context is captured before any await, so the inner task below runs on the
                // calling UI thread.
                var contexto = TaskScheduler.FromCurrentSynchronizationContext();

                _configurando = true;
        
       await Task.Factory.StartNew(() =>
          {
            // Runs off the UI thread with the fixed value 12221. If it throws, the ContinueWith
            // below rethrows the inner exception, the await surfaces it, and the catch resets
            // _configurando.
            _wService.TestarConfiguracao(ip, 12221);

           // Scheduled on the captured UI context. The saved IP, session capture and process
           // queueing happen only after the test returns without throwing.
           Task.Factory.StartNew(() =>
            {
              _configuracaoClientService.SalvarIp(ip);

              ISessaoService sessaoAtual = _autenticacaoService.Instancia;

              // The first delegate calls DormirSync with 5000, then restarts the sync service. The
              // second runs afterwards to close the view, reinitialise the session captured before
              // the restart, and allow confirming again.
              _executarProcessoService.AdicionarProcesso(() =>
              {
                DormirSync(5000, () =>
                 {
                   RestartService("SincronizadorZenrizo");
                 });
              }, (a) => 
              {
                FecharView();

                sessaoAtual.Inicializar();

                _configurando = false;
              });
            }, System.Threading.CancellationToken.None, TaskCreationOptions.None, contexto);
          }).ContinueWith((x) =>
          {
            if (x.Exception != null)
            {
              throw x.Exception.InnerException;
            }
          });
      }
      catch (Exception ex)
      {
        // Re-enables confirming so the user can correct the address and retry after the dialog.
        _configurando = false;

        DialogoFactory.MostrarDialogoConfirma(ex.Message);
      }
    }

    /// <summary>
    /// Stops a running service and starts it again, sharing one timeout across both waits.
    /// </summary>
    public static void RestartService(string serviceName, int timeoutMilliseconds = 10000)
    {
      ServiceController service = new ServiceController(serviceName);

      int millisec1 = Environment.TickCount;
      TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);
      service.Refresh();
      if (service.Status != ServiceControllerStatus.Stopped)
      {
        service.Stop();

        service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
        // count the rest of the timeout
        int millisec2 = Environment.TickCount;
        // The start wait gets only what the stop wait left. For example, with 10000 and a stop
        // that took 3000 ms, the start waits up to 7000 ms.
        timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds - (millisec2 - millisec1));
        service.Start();

        service.WaitForStatus(ServiceControllerStatus.Running, timeout);
      }
      else
      {
        // In this branch the service is already stopped, so it is started without waiting for
        // Running.
        service.Start();
      }
    }

    public IIcone Logomarca
    {
      // Each read returns a new Logomarca instance.
      get { return new Logomarca(); }
    }

    public AsyncCommand ConfirmarCommand { get; set; }

    public override void Dispose()
    {
      // Unsubscribing stops the publisher from calling back into a disposed view model. Nulling
      // the field makes a second Dispose harmless.
      _subscription?.Dispose();
      _subscription = null;

      base.Dispose();
    }
  }
}
