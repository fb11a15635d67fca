/*
 * Immutable event payload holding a pre fiscal document, an emitter service and a document
 * identifier string, all set once by the constructor and exposed read-only.
 */
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.Events
{
	public class CancelouPreDocumentoFiscalEvent
	{
		public CancelouPreDocumentoFiscalEvent(PreDocumentoFiscal preDocumentoFiscal, IEmissorService emissorService, string identificadorDocumento)
		{
			PreDocumentoFiscal = preDocumentoFiscal;
			EmissorService = emissorService;
			IdentificadorDocumento = identificadorDocumento;
		}

		public PreDocumentoFiscal PreDocumentoFiscal { get; }
		public IEmissorService EmissorService { get; }
		public string IdentificadorDocumento { get; }
	}
}
