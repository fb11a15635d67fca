using System.Windows.Controls;
using MelriRa.Infrastructure.Crosscutting.Event;
using Otus.Modulo.EnderecosServidor.Services;
using System.Windows;
using System;
using System.Windows.Media.Animation;

namespace Otus.Modulo.EnderecosServidor.Views
{
  public partial class EnderecoServidorView : UserControl
  {
    /// <summary>
    /// Starts or stops the loader storyboard and sets or clears its tooltip whenever LoaderIpEvent
    /// is published. Dispatcher.Invoke is used because the event may arrive on a non-UI thread, and
    /// these UI elements may only be touched on the dispatcher thread.
    /// </summary>
    public EnderecoServidorView(IEventPublisher eventPublisher)
    {
      InitializeComponent();

      eventPublisher.GetEvent<LoaderIpEvent>().Subscribe(@event =>
      {
        Application.Current.Dispatcher.Invoke(() =>
        {
          if (@event.Mostrar)
          {
            AnimacaoLoader.Storyboard.Begin();
            Loader.ToolTip = "Conectando...";
          }
          else
          {
            AnimacaoLoader.Storyboard.Stop();
            Loader.ToolTip = null;
          }
        });
      });
    }
  }
}
