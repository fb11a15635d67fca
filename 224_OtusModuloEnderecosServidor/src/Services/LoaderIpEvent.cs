/*
 * Event payload that shows or hides the connection loader animation.
 */
namespace Otus.Modulo.EnderecosServidor.Services
{
  public class LoaderIpEvent
  {
    public bool Mostrar { get; set; }
  }
}
