/*
 * Event payload pairing a fiscal-document item with an emitter service; the service stays settable
 * after construction while the item is fixed.
 */
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels;

namespace Otus.Modulo.PontoDeVendas.Events
{
	public class CancelouItemEvent
	{
		public CancelouItemEvent(ItemDocumentoFiscal itemDocumentoFiscal, IEmissorService emissorService)
		{
			ItemDocumentoFiscal = itemDocumentoFiscal;
			EmissorService = emissorService;
		}

		public IEmissorService EmissorService { get; set; }
		public ItemDocumentoFiscal ItemDocumentoFiscal { get; }
	}
}
