/*
 * Parameterless event whose only data is a constant server-communication status message.
 */
namespace Otus.Modulo.PontoDeVendas.Events
{
	public class ComunicandoServidorEvent
	{
		public string Mensagem
		{
			get { return "Comunicando com o servidor!"; }
		}
	}
}
