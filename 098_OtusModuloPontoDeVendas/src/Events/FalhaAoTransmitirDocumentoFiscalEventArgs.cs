/*
 * Event arguments carrying a failure code and message, both set by the constructor and still
 * settable later.
 */
namespace Otus.Modulo.PontoDeVendas.Events
{
	public class FalhaAoTransmitirDocumentoFiscalEventArgs
	{
		public string Codigo { get; set; }
		public string Mensagem { get; set; }

		public FalhaAoTransmitirDocumentoFiscalEventArgs(string codigo, string mensagem)
		{
			Codigo = codigo;
			Mensagem = mensagem;
		}
	}
}
