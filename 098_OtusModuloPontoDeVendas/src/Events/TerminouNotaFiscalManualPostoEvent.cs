/*
 * Data-less marker event whose type is its entire message.
 */
namespace Otus.Modulo.PontoDeVendas.Events
{
	public class TerminouNotaFiscalManualPostoEvent
	{
		public TerminouNotaFiscalManualPostoEvent()
		{
		}
	}
}
