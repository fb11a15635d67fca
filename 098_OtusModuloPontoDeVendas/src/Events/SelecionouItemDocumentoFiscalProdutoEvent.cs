/*
 * Event carrying a product image as raw bytes; the array reference is stored as passed, and only
 * derived classes can replace it.
 */
namespace Otus.Modulo.PontoDeVendas.Events
{
	public class SelecionouItemDocumentoFiscalProdutoEvent
	{
		public SelecionouItemDocumentoFiscalProdutoEvent(byte[] imagemProdutoServico) {
			ImagemProdutoServico = imagemProdutoServico;
		}

		public byte[] ImagemProdutoServico { get; protected set; }
	}
}
