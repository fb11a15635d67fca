/*
 * Number-and-volume pair for one manual note listed before confirmation.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
  public class NotaManualVolumeViewModel
  {
    public NotaManualVolumeViewModel(int numero, decimal volume)
    {
      Numero = numero;
      Volume = volume;
    }

    public int Numero { get; set; }

    public decimal Volume { get; set; }
  }
}
