/*
 * Event exposing a constant warning that the server cannot be reached.
 */
namespace Otus.Modulo.PontoDeVendas.Events
{
	public class SemComunicacaoServidorEvent
	{
		public string Mensagem => "Sem comunicação com o servidor! Verifique.";
	}
}
